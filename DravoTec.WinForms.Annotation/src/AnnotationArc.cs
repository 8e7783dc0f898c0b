using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Annotation
{
	/// <summary>
	/// Defines an arbitrary 90° arc at an arbitrary position.
	/// </summary>
	public sealed class AnnotationArc : AnnotationObject
	{
		/// <summary>
		/// Constructs an <see cref="AnnotationArc"/> object.
		/// </summary>
		public AnnotationArc() : base()
		{
		}

		/// <summary>
		/// Draws the object in the graphic space.
		/// </summary>
		/// <param name="gx">The graphic space to draw.</param>
		/// <param name="hitTest">If <c>true</c>, we're in the hit testing phase.</param>
		/// <param name="r">Rectangle to draw.</param>
		protected override void IntPaint(IGraphicsEx gx, bool hitTest, Rectangle r)
		{
			double startAngle=90d;
			if (AnnotationHelper.IsEmptyRect(r))
			{
				return;
			}
			// A negative width or height in r picks the quadrant: the doubled rectangle is shifted
			// so the arc's corner stays at the origin of r.
			Rectangle rect=this.NormalizeRect(r);
			int width=rect.Width;
			int height=rect.Height;
			// The ellipse is twice the box in each direction, so a 90° sweep exactly fills the
			// box, e.g. a 40x30 box gives an 80x60 ellipse.
			rect.Width=2*width;
			rect.Height=2*height;
			if (r.Width<0)
			{
				rect.X-=width;
				if (r.Height<0)
				{
					startAngle=270d;
				}
				else
				{
					rect.Y-=height;
					startAngle=0d;
				}
			}
			else if (r.Height<0)
			{
				startAngle=180d;
			}
			else
			{
				rect.Y-=height;
			}
			// The fill is skipped for a transparent fill color, but the border arc is always
			// drawn.
			if (this.FillColor!=Color.Transparent)
			{
				gx.FillPie(this.FillBrush,rect,startAngle,90d);
			}
			gx.DrawArc(this.BorderPen,rect.X,rect.Y,rect.Width,rect.Height,startAngle,90d);
		}
	}
}
