// SKELETON
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Internal
{
	public class ValidationColumnInfo { }
	public class ExtensionInfo { }
	public class ColorBlender { }
	public delegate void DataChangedEventHandler(object sender, DataChangedEventArgs e);
}
namespace DravoTec.WinForms.Internal.UI
{
	internal interface d { ChartTabPage[] a(SettingsDialog dialog); }
}
namespace DravoTec.WinForms.Internal.Highlight
{
	public delegate void HighlightEventHandler(object sender, HighlightEventArgs e);
}
namespace DravoTec.WinForms
{
	public class CustomGridLine { }
	public class CustomGridLineCollection { }
	public class Margins { }
	public class MyMargins { }
}
namespace DravoTec.WinForms.Adornments
{
	public class SimpleBorder { }
	public enum SimpleBorderType { Color }
	public class SolidBackground { }
	public class GradientBackground { }
	public enum GradientType { }
	public class ImageBorder { }
	public enum ImageBorderType { }
	public class ImageBackground { }
	public interface IBorderAdornment { }
	public interface IBackgroundAdornment { }
}
namespace DravoTec.WinForms
{
}
