using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.Internal;
namespace DravoTec.WinForms.Annotation
{
	/// <summary>
	/// <b>AnnotationRectangle</b> allows you to draw a rectangle in an <see cref="Annotation">Annotation</see> object.
	/// </summary>
	/// <remarks>
	/// <b>AnnotationRectangle</b> allows you to draw a rectangle in an <see cref="Annotation">Annotation</see> object.
	/// 
	/// You may select the rectangle, move it around and resize it at will. You may change some of its attributes such as the border and color using the designer or the run-time properties.
	/// 
	/// The available properties include:
	/// <list type="bullet">
	/// <item>
	/// <description><see cref="AnnotationObject.Anchor"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.AnchorX"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.AnchorY"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Border"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Color"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Pattern"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Visibility"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Locked"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Tag"/></description>
	/// </item>
	/// </list>
	/// <br />
	/// The available methods include:
	/// <list type="bullet">
	/// <item>
	/// <description><see cref="AnnotationObject.Clear"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Refresh"/></description>
	/// </item>
	///	</list>
	/// </remarks>
	public sealed class AnnotationRectangle : AnnotationObject
	{
		protected override void IntPaint(IGraphicsEx gx, bool hitTest, Rectangle R)
		{
			// Normalise first so a rectangle dragged right-to-left or bottom-to-top has a
			// non-negative width and height before drawing.
			R = NormalizeRect(R);

			// Fill before drawing the border so the border stays visible on top of the fill.
			gx.FillRectangle(this.FillBrush, R.X, R.Y, R.Width, R.Height);
			gx.DrawRectangle(this.BorderPen, R.X, R.Y, R.Width, R.Height);
		}
	}

	/// <summary>
	/// <b>AnnotationCircle</b> allows you to draw a circle or an ellipse in an <see cref="Annotation">Annotation</see> object.
	/// </summary>
	/// <remarks> 
	/// 
	/// <b>AnnotationCircle</b> allows you to draw a circle, that is, a perfectly symmetrical round shaped figure, and an ellipse, that is, a figure like an egg in an <see cref="Annotation">Annotation</see> object.
	/// 
	/// You may select the rectangle, move it around and resize it at will. You may change some of its attributes such as the border and color using the designer or the run-time properties.
	/// 
	/// The available properties include:
	/// <list type="bullet">
	/// <item>
	/// <description><see cref="AnnotationObject.Anchor"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.AnchorX"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.AnchorY"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Border"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Color"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Pattern"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Visibility"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Locked"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Tag"/></description>
	/// </item>
	/// </list>
	/// <br />
	/// The available methods include:
	/// <list type="bullet">
	/// <item>
	/// <description><see cref="AnnotationObject.Clear"/></description>
	/// </item>
	/// <item>
	/// <description><see cref="AnnotationObject.Refresh"/></description>
	/// </item>
	///	</list>
	/// </remarks> 
	public sealed class AnnotationCircle : AnnotationObject
	{
		protected override void IntPaint(IGraphicsEx gx, bool hitTest, Rectangle R)
		{
			// The ellipse is inscribed in the normalised rectangle. Equal width and height give a
			// circle.
			R = NormalizeRect(R);
			// Fill first, then outline, so the border is not covered by the fill.
			gx.FillEllipse(this.FillBrush, R.X, R.Y, R.Width, R.Height);
			gx.DrawEllipse(this.BorderPen, R.X, R.Y, R.Width, R.Height);
		}
	}
}
