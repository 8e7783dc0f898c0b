// The part of Chart that its other files call and do not hold: ambient services, sub-objects and export/import.
using System;
using System.Drawing;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	public partial class Chart
	{
		Font IAmbientDisplay.AmbientFont { get { return Font; } }
		void IAmbientDisplay.Repaint() { InvalidateComponents(RepaintFlags.Paint); }
		Color IAmbientDisplay.GetElementColor(ElementColor element) { return GetElementColor(element); }
		int IAmbientDisplay.LogicalToPhysical(int l) { return ScaleInfoBase.LogicalToScreen(l); }
		void IAmbientDisplay.RecalcLayout() { InvalidateComponents(RepaintFlags.Layout); }
	}
}
