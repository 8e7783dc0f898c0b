// Declarations of the chart's base layer that are still to be written out (ColorBlender and ValidationColumnInfo
// are empty so far), with the delegates.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Internal
{
	public class ValidationColumnInfo { }
	public delegate void DataChangedEventHandler(object sender, DataChangedEventArgs e);
}
namespace DravoTec.WinForms.Internal.Highlight
{
	public delegate void HighlightEventHandler(object sender, HighlightEventArgs e);
}
