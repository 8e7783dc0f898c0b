using System;
using System.Drawing;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;
using System.Drawing.Drawing2D;

namespace DravoTec.WinForms.Annotation
{
	/// <summary>
	/// Defines an arrow between two arbitrary locations in Chart's plot area or annotation area.
	/// </summary>
	public sealed class AnnotationArrow : AnnotationObject
	{
		private SerializableArrowCap startCap;
		private SerializableArrowCap endCap;

		/// <summary>
		/// Constructs an <see cref="AnnotationArrow"/> object.
		/// </summary>
		public AnnotationArrow() : base()
		{
			this.startCap=null;
			// A new arrow has only an end cap, so it points from the start corner toward the end
			// corner; a null start cap leaves the line's start plain.
			this.endCap=new SerializableArrowCap(new AdjustableArrowCap(5f,5f,true));
		}

		/// <summary>
		/// Gets or sets the shape of the arrow cap at the beginning of the arrow's line.
		/// </summary>
		public AdjustableArrowCap StartCap
		{
			get
			{
				return this.startCap!=null ? this.startCap.arrowCap : null;
			}
			set
			{
				if (value!=null)
				{
					this.startCap=new SerializableArrowCap(value);
				}
				else
				{
					this.startCap=null;
				}
			}
		}

		/// <summary>
		/// Gets or sets the AdjustableArrowCap at the end of the arrow's line.
		/// </summary>
		public AdjustableArrowCap EndCap
		{
			get
			{
				return this.endCap!=null ? this.endCap.arrowCap : null;
			}
			set
			{
				if (value!=null)
				{
					this.endCap=new SerializableArrowCap(value);
				}
				else
				{
					this.endCap=null;
				}
			}
		}

		/// <summary>
		/// Draws the object in the graphic space.
		/// </summary>
		/// <param name="gx">The graphic space to draw.</param>
		/// <param name="hitTest">If <c>true</c>, we're in the hit testing phase.</param>
		/// <param name="r">Rectangle to draw.</param>
		protected override void IntPaint(IGraphicsEx gx, bool hitTest, Rectangle r)
		{
			if (this.startCap!=null)
			{
				// The pen keeps its caps, so a cap removed by setting null stays on the pen until
				// the pen itself changes.
				this.BorderPen.CustomStartCap=this.startCap.arrowCap;
			}
			if (this.endCap!=null)
			{
				this.BorderPen.CustomEndCap=this.endCap.arrowCap;
			}
			// The line runs from the top-left to the bottom-right of the rectangle; a negative
			// width or height reverses that direction.
			gx.DrawLine(this.BorderPen,r.Left,r.Top,r.Right,r.Bottom);
		}

		internal override void DrawOutline(IGraphicsEx gx)
		{
			Control control=(Control)this.HostContainer.Window;
			Color backColor=control.BackColor;
			Rectangle rectangle=control.RectangleToScreen(control.ClientRectangle);
			Rectangle rect=this.ObjectRect;
			Point pt2=control.PointToScreen(new Point(rect.Left,rect.Top));
			Point pt=control.PointToScreen(new Point(rect.Right,rect.Bottom));
			// The line is drawn only when the helper returns true for both screen points against
			// the control's screen rectangle.
			if (AnnotationHelper.ClipLine(ref pt2,ref pt,ref rectangle))
			{
				// Drawing the same reversible line a second time erases it, so the outline must be
				// drawn twice at the same points to clear it.
				ControlPaint.DrawReversibleLine(pt2,pt,backColor);
			}
		}

		internal override HitFlag HitTestHandles(Point point)
		{
			// Handles respond only when the arrow is visible, highlighted and has the Level1
			// option, the same ends drawn by PaintHandles.
			if (this.IsVisible && this.Highlighted && (this.Options&Direction.Level1)==Direction.Level1)
			{
				Rectangle rect=Rectangle.Empty;
				Rectangle rectangle=this.ObjectRect;
				rect.Y=rectangle.Top-3;
				rect.X=rectangle.Left-3;
				rect.Width=6;
				rect.Height=6;
				// The start handle is checked first, so where the two 6x6 squares overlap on a
				// very short arrow, Start wins.
				if (rect.Contains(point))
				{
					return HitFlag.Start;
				}
				rect.Y=rectangle.Bottom-3;
				rect.X=rectangle.Right-3;
				rect.Width=6;
				rect.Height=6;
				if (rect.Contains(point))
				{
					return HitFlag.End;
				}
			}
			return HitFlag.NoHit;
		}

		internal override void PaintHandles(IGraphicsEx gx)
		{
			Rectangle rect=Rectangle.Empty;
			Rectangle rectangle=this.ObjectRect;
			rect.Y=rectangle.Top-3;
			rect.X=rectangle.Left-3;
			rect.Width=6;
			rect.Height=6;
			gx.FillRectangle(Brushes.Black,rect);
			rect.Y=rectangle.Bottom-3;
			rect.X=rectangle.Right-3;
			rect.Width=6;
			rect.Height=6;
			gx.FillRectangle(Brushes.Black,rect);
		}

		internal override Rectangle Bounds
		{
			get
			{
				// Each cap widens the bounds by its own width and height, e.g. two 5x5 caps widen
				// every side by 10 so both arrowheads stay inside the repainted area.
				Rectangle bounds=base.Bounds;
				if (this.startCap!=null)
				{
					bounds.Inflate((int)this.startCap.arrowCap.Width,(int)this.startCap.arrowCap.Height);
				}
				if (this.endCap!=null)
				{
					bounds.Inflate((int)this.endCap.arrowCap.Width,(int)this.endCap.arrowCap.Height);
				}
				return bounds;
			}
		}

		/// <summary>
		/// A virtual method to serialize the object's data.
		/// </summary>
		/// <param name="saving">If true, we're persisting the object; otherwise we're reading (loading) the object.</param>
		/// <param name="pers">The <see cref="IPersistBase"/> used to save and retrieve data.</param>
		protected override void Serialize(bool saving, IPersistBase pers)
		{
			base.Serialize(saving,pers);
			// Null caps are allowed here; loading a missing entry leaves that end without a cap.
			this.startCap=(SerializableArrowCap)pers.Serialize("StartCap",this.startCap,null,ObjFlags.MembersOnly|ObjFlags.Create);
			this.endCap=(SerializableArrowCap)pers.Serialize("EndCap",this.endCap,null,ObjFlags.MembersOnly|ObjFlags.Create);
		}
	}
}
