/*
 * Draws a speech-balloon annotation: a rounded rectangle with either a triangular tail cut into
 * one corner or, when UseArrow is set, a capped line from a free start point (ArrowX/ArrowY) to
 * the balloon. TextRect, SizeToFit and BalloonCorners reserve or restore one tailFactor-th of the
 * width and height for the tail. UpdateArrow keeps the arrow's start point and stretches
 * arrowRect's width and height to the tail corner, and several bounds handlers call it after the
 * base class moves or resizes the object. ApplyDrag snapshots cornerRadius, shadow and arrowRect
 * into the old_ fields, and ResetBounds restores them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Annotation {
	public sealed class AnnotationBalloon : AnnotationText {
		public AnnotationBalloon() {
			this.tailFactor	= 12;
			this.cornerRadius = 5;
			this.shadow = 3;
			this.arrowRect.X = this.arrowRect.Y = 0;
			this.tailCorner = BalloonTailCorner.TopLeft;
			this.arrowCap = new SerializableArrowCap(
				new AdjustableArrowCap(5f, 5f, true));
			// useArrow still holds its default false here, so UpdateArrow returns at once and
			// arrowRect keeps zero size until arrows are enabled and a later bounds change
			// stretches it.
			this.UpdateArrow();
			this.useArrow = false;
		}

		/// <summary>
		/// Used as a divisor in TextRect and BalloonCorners, and SizeToFit divides by tailFactor -
		/// 1, so values of 0 or 1 cannot be used.
		/// </summary>
		public int TailFactor {
			get { return this.tailFactor; }
			set { tailFactor = value; }
		}

		public int CornerRadius {
			get { return cornerRadius; }
			set { cornerRadius = value; }
		}

		public int Shadow {
			get { return this.shadow; }
			set { this.shadow = value; }
		}

		/// <summary>
		/// The setter moves only the start point; the arrow's far end is recomputed by UpdateArrow
		/// on the next bounds change.
		/// </summary>
		public int ArrowX {
			get { return this.arrowRect.X; }
			set { this.arrowRect.X = value; }
		}

		public int ArrowY {
			get { return this.arrowRect.Y; }
			set { this.arrowRect.Y = value; }
		}

		public BalloonTailCorner TailCorner {
			get { return this.tailCorner; }
			set { this.tailCorner = value; }
		}

		public AdjustableArrowCap ArrowCap {
			get { return this.arrowCap.arrowCap; }
			set { this.arrowCap = new SerializableArrowCap(value); }
		}

		public bool UseArrow {
			get { return this.useArrow; }
			set { this.useArrow = value; }
		}

		/// <summary>
		/// Starts from ObjectRect inset by border width and shadow. Without an arrow it then gives
		/// up the tail's share on the tail side. Example: a 120 x 60 inner rect with tailFactor 12
		/// gives dx 10 and dy 5, so the rect becomes 110 x 55. TopLeft also shifts X by 10 and Y by
		/// 5. BottomRight matches no case, so it keeps its origin and loses space on the right and
		/// bottom.
		/// </summary>
		protected override Rectangle TextRect {
			get {
				Rectangle r = this.ObjectRect;
				AnnotationHelper.InflateRect(ref r, -this.BorderLine.Width, -this.BorderLine.Width);
				AnnotationHelper.InflateRect(ref r, -this.shadow, -this.shadow);
				r = this.NormalizeRect(r);

				if (!this.useArrow) {
					int dx = r.Width / this.tailFactor;
					int dy = r.Height / this.tailFactor;
					r.Width -= dx;
					r.Height -= dy;
					switch (this.tailCorner) {
						case BalloonTailCorner.TopRight:
							r.Y += dy;
							break;
						case BalloonTailCorner.TopLeft:
							r.X += dx;
							r.Y += dy;
							break;
						case BalloonTailCorner.BottomLeft:
							r.X += dx;
							break;
					}
				}

				// Insets the text by the corner radius so it stays inside the rounded arcs.
				AnnotationHelper.InflateRect(ref r, -(this.cornerRadius - 1), -(this.cornerRadius - 1));

				return r;
			}
		}


		protected override void CommitBounds(bool fromAttach) {
			base.CommitBounds(fromAttach);
			this.UpdateArrow();
		}

		/// <summary>
		/// Paint the balloon.
		/// </summary>
		protected override void IntPaint(IGraphicsEx gx, bool hitTest, Rectangle r) {

			// The arrow is drawn before the balloon, so the balloon's fill covers the line where
			// it meets the body. The line runs from the tail end (Right, Bottom) back to the start
			// point, so the end cap lands on ArrowX/ArrowY.
			if (this.useArrow) {
				// If cap is null, ignore caps too!
				if (this.arrowCap != null) {
					this.BorderPen.CustomEndCap = this.arrowCap.arrowCap;
				}
				gx.DrawLine(this.BorderPen, this.arrowRect.Right, this.arrowRect.Bottom,
					this.arrowRect.Left, this.arrowRect.Top);
				// BorderPen is shared with the outline drawn below, so the cap is cleared before
				// the balloon is stroked.
				this.BorderPen.EndCap = LineCap.NoAnchor;
			}

			// Shrinking by the shadow leaves room for the shadow copy, which is offset by the same
			// amount down and right.
			AnnotationHelper.InflateRect(ref r, -this.shadow, -this.shadow);
			r = this.NormalizeRect(r);

			// If transparent background, skip the shadow
			if (!hitTest && this.shadow > 0 && this.FillColor != Color.Transparent) {
				// Half-transparent black; the shadow is painted with no pen and before the
				// balloon, so the balloon covers all of it except the offset edge.
				Color c = Color.FromArgb(128, 0, 0, 0);
				Brush shadowBrush = new SolidBrush(c);
				this.BalloonPath(gx, shadowBrush, null,
					new Rectangle(r.X + this.shadow, r.Y + this.shadow,
					r.Width, r.Height), this.cornerRadius, this.cornerRadius);
				shadowBrush.Dispose();
			}

			this.BalloonPath(gx, this.FillBrush, this.BorderPen, r, this.cornerRadius, this.cornerRadius);

			if (!hitTest && this.text != null)
				this.PaintText(gx);
		}

		/// <summary>
		/// Size the rect to fit the text in the selected font.
		/// </summary>
		protected override void SizeToFit(Graphics g) {
			// Reverses TextRect: base fits the text, then the rect grows by corner radius and
			// shadow and is scaled by tailFactor/(tailFactor-1). Example: 110 * 12 / 11 = 120, and
			// TextRect then takes 120 / 12 = 10 back off, leaving 110.
			base.SizeToFit(g);

			Rectangle r = this.ObjectRect;

			AnnotationHelper.InflateRect(ref r, this.cornerRadius, this.cornerRadius);
			AnnotationHelper.InflateRect(ref r, this.shadow, this.shadow);

			if (!this.useArrow) {
				r.Width = (int)Math.Ceiling(r.Width * (this.tailFactor /
					(this.tailFactor - 1.0)));
				r.Height = (int)Math.Ceiling(r.Height * (this.tailFactor /
					(this.tailFactor - 1.0)));
			}

			this.ObjectRect = r;
			// CommitBounds also re-stretches the arrow to the new size.
			this.CommitBounds(false);
		}

		internal override void Invalidate() {
			base.Invalidate();

			// The arrow can reach outside the base rectangle, so its own area is repainted too.
			if (this.UseArrow && this.HostContainer != null)
				this.HostContainer.Invalidate(this.arrowRect);
		}

		internal override bool ApplyDrag(Point sf, Point df) {
			// Saved before any change so ResetBounds can undo a rejected drag.
			this.old_cornerRadius = this.cornerRadius;
			this.old_shadow = this.shadow;
			this.old_arrowRect = this.arrowRect;

			if (base.ApplyDrag(sf, df)) {
				// Radius and shadow scale with the vertical ratio only, using integer division.
				// Example: radius 5 with sf.Y 3 and df.Y 2 gives 15 / 2 = 7. df.X and df.Y must be
				// nonzero.
				cornerRadius = cornerRadius * sf.Y / df.Y;
				shadow = shadow * sf.Y / df.Y;
				int x = this.arrowRect.X * sf.X / df.X;
				int dx = x - this.arrowRect.X;
				this.arrowRect.X = x;
				// Width absorbs the shift so the arrow's far end stays put. Example: X 40 and
				// width 60 (Right 100), halved, give X 20 and width 80, so Right is still 100.
				this.arrowRect.Width -= dx;

				int y = this.arrowRect.Y * sf.Y / df.Y;
				int dy = y - this.arrowRect.Y;
				this.arrowRect.Y = y;
				this.arrowRect.Height -= dy;

				return true;
			}

			return false;
		}


		/// <summary>
		/// Restores the ApplyDrag snapshot before the base class restores its own bounds.
		/// </summary>
		internal override void ResetBounds() {
			this.cornerRadius = this.old_cornerRadius;
			this.shadow = this.old_shadow;
			this.arrowRect = this.old_arrowRect;
			base.ResetBounds();
		}

		internal override void MoveBounds(int moveX, int moveY, bool resize, bool disableSizePersistence) {
			base.MoveBounds(moveX, moveY, resize, disableSizePersistence);

			// While a resize is in progress the arrow is not re-stretched here; it is updated once
			// the move ends.
			if (resize)
				return;

			this.UpdateArrow();
		}

		internal override void MoveBy(int moveX, int moveY) {
			base.MoveBy(moveX, moveY);
			// Unlike UpdateArrow, this shifts the start point as well, so the whole arrow moves
			// with the balloon.
			this.arrowRect.Offset(moveX, moveY);
		}

		internal override void ResizeBounds(int moveX, int moveY, bool resize, HitFlag h, bool disableSizePersistence) {
			base.ResizeBounds(moveX, moveY, resize, h, disableSizePersistence);

			// During a resize the tail corner follows the drag direction: a negative width picks a
			// right corner and a negative height picks a bottom corner. An arrow balloon keeps its
			// corner.
			if (resize) {
				if (this.useArrow)
					return;

				if (this.ObjectRect.Width < 0) {
					if (this.ObjectRect.Height >= 0) {
						this.tailCorner = BalloonTailCorner.TopRight;
					}
					else {
						this.tailCorner = BalloonTailCorner.BottomRight;
					}
				}
				else {
					if (this.ObjectRect.Height >= 0) {
						this.tailCorner = BalloonTailCorner.TopLeft;
					}
					else {
						this.tailCorner = BalloonTailCorner.BottomLeft;
					}
				}
			}
			else
				this.UpdateArrow();
		}

		internal override void RotateBounds(bool moveNext, Point mousePos) {
			base.RotateBounds(moveNext, mousePos);

			// Steps through the enum values modulo 4; adding 4 before subtracting 1 keeps the
			// operand non-negative, so stepping back from 0 gives 3 rather than -1.
			if (moveNext == true)
				this.tailCorner = (BalloonTailCorner)(((int)this.tailCorner + 1) % 4);
			else
				this.tailCorner = (BalloonTailCorner)(((int)this.tailCorner + 4 - 1) % 4);
		}

		internal override void FlipBounds(bool xAxis, int moveNext) {
			base.FlipBounds(xAxis, moveNext);

			// An x-axis flip swaps top and bottom; otherwise left and right are swapped.
			switch (this.tailCorner) {
				case BalloonTailCorner.TopLeft:
					this.tailCorner = xAxis ? BalloonTailCorner.BottomLeft : BalloonTailCorner.TopRight;
					break;
				case BalloonTailCorner.TopRight:
					this.tailCorner = xAxis ? BalloonTailCorner.BottomRight : BalloonTailCorner.TopLeft;
					break;
				case BalloonTailCorner.BottomRight:
					this.tailCorner = xAxis ? BalloonTailCorner.TopRight : BalloonTailCorner.BottomLeft;
					break;
				case BalloonTailCorner.BottomLeft:
					this.tailCorner = xAxis ? BalloonTailCorner.TopLeft : BalloonTailCorner.BottomRight;
					break;
			}

			this.UpdateArrow();
		}

		/// <summary>
		/// Set the text rect.
		/// </summary>
		internal override void SetBounds(Rectangle r, bool fromAttach) {
			base.SetBounds(r, fromAttach);
			// Skipped when attaching, so bounds applied during attach do not move the arrow's end.
			if (fromAttach == false)
				this.UpdateArrow();
		}

		internal override Rectangle Bounds {
			get {
				Rectangle r = base.Bounds;

				// Grows the bounds by the cap size and joins the normalized arrow line, so
				// invalidation and hit areas cover the arrowhead.
				if (this.useArrow) {
					if (this.arrowCap != null)
						r.Inflate((int)this.arrowCap.arrowCap.Width,
							(int)this.arrowCap.arrowCap.Height);
					r = Rectangle.Union(r, this.NormalizeRect(this.arrowRect));
				}

				return r;
			}
		}

		#region Private

		/// <summary>
		///	Stretches the arrow from its start point to the tail corner of the balloon.
		/// </summary>
		private void UpdateArrow() {
			if (this.useArrow == false)
				return;

			Rectangle r = this.ObjectRect;

			// The tail point sits one corner radius in from the chosen edge; the sign follows the
			// rect's direction so the offset stays inward for negative sizes. Example: ObjectRect
			// (100, 50, 120, 60), radius 5, TopLeft, start (20, 10) gives width 220 - 20 - 5 = 195
			// and height 50 - 10 + 5 = 45.
			int cx = this.cornerRadius * ((r.Width < 0) ? -1 : 1);
			int cy = this.cornerRadius * ((r.Height < 0) ? -1 : 1);

			switch (this.tailCorner) {
				case BalloonTailCorner.TopRight:
					this.arrowRect.Width = r.X - this.arrowRect.X + cx;
					this.arrowRect.Height = r.Y - this.arrowRect.Y + cy;
					break;
				case BalloonTailCorner.TopLeft:
					this.arrowRect.Width = r.Right - this.arrowRect.X - cx;
					this.arrowRect.Height = r.Y - this.arrowRect.Y + cy;
					break;
				case BalloonTailCorner.BottomRight:
					this.arrowRect.Width = r.X - this.arrowRect.X + cx;
					this.arrowRect.Height = r.Bottom - this.arrowRect.Y - cy;
					break;
				case BalloonTailCorner.BottomLeft:
				default:
					this.arrowRect.Width = r.Right - this.arrowRect.X - cx;
					this.arrowRect.Height = r.Bottom - this.arrowRect.Y - cy;
					break;
			}
		}

		/// <summary>
		/// Builds one closed figure. Width and height are corner radii, so each arc box is twice
		/// their size. GraphicsPath joins consecutive lines and arcs with straight edges, which
		/// form the balloon's sides.
		/// </summary>
		private void BalloonPath(IGraphicsEx gx, Brush brush, Pen pen, Rectangle rect, int width, int height) {
			Point[] p;
			using (GraphicsPath path = new GraphicsPath()) {
				path.StartFigure();

				// tail lines, drawn only when there is no arrow
				if (!this.useArrow) {
					// BalloonCorners shrinks rect by reference, so the arcs below are placed on
					// the reduced body, not on the tail area.
					p = this.BalloonCorners(ref rect);
					for (int i = 1; i < p.Length; i++)
						path.AddLine(p[i - 1], p[i]);
				}

				BalloonArc[] arcs = new BalloonArc[] {
					new BalloonArc(rect.Left, rect.Top, width * 2, height * 2, 180, 90), /* top-left */
					new BalloonArc(rect.Right - 2 * width, rect.Top, width * 2, height * 2, 270, 90), /* top-right */
					new BalloonArc(rect.Right - width * 2, rect.Bottom - height * 2, width * 2, height * 2, 0, 90), /* bottom-right */
					new BalloonArc(rect.Left, rect.Bottom - height * 2, width * 2, height * 2, 90, 90)}; /* bottom-left */

				// With a tail, the three arcs after tailCorner are added in order, wrapping at 4.
				// For example, index 0 adds 1, 2, 3, and the tail lines replace the skipped
				// corner. With an arrow, the order is 1, 2, 3, 0.
				int arcCount = this.useArrow ? 4 : 3;
				int arcIndex = this.useArrow ? 0 : (int)this.tailCorner;
				for (int cornerCount = 0; cornerCount < arcCount; cornerCount++) {
					arcIndex = (arcIndex + 1) % 4;
					arcs[arcIndex].AddToPath(path);
				}


				path.CloseFigure();


				// paint fill
				if (brush != null)
					gx.FillPath(brush, path);


				// paint border
				if (pen != null)
					gx.DrawPath(pen, path);
			}
		}

		/// <summary>
		/// Computes the tail points and shrinks the rect to leave room for the tail.
		/// </summary>
		private Point[] BalloonCorners(ref Rectangle rect) {
			int sx, sy;
			if (rect.Width < 0)
				sx = -1;
			else
				sx = 1;
			sx = cornerRadius * sx;

			int sy1;
			if (rect.Height < 0)
				sy1 = -1;
			else
				sy1 = 1;
			sy = cornerRadius * sy1;

			// Each is one tailFactor-th of the rect's width or height.
			int rx = (rect.Right - rect.Left) / this.tailFactor;
			int ry = (rect.Bottom - rect.Top) / this.tailFactor;

			Point[] p = new Point[3];

			switch (this.tailCorner) {
				// Example: rect (0, 0, 120, 60), tailFactor 12, radius 5 gives tip (0, 0). The
				// rect becomes (10, 5, 110, 55), p0 is (10, 10) on the left edge and p2 is (15, 5)
				// on the top edge.
				case BalloonTailCorner.TopLeft: // top-left
					p[1].X = rect.Left;
					p[1].Y = rect.Top;

					rect.X += rx;
					rect.Width -= rx;

					rect.Y += ry;
					rect.Height -= ry;

					p[0].X = rect.Left;
					p[0].Y = rect.Top + sy;

					p[2].X = rect.Left + sx;
					p[2].Y = rect.Top;
					break;
				case BalloonTailCorner.TopRight: // top-right
					p[1].X = rect.Right;
					p[1].Y = rect.Top;

					rect.Width -= rx;

					rect.Y += ry;
					rect.Height -= ry;

					p[2].X = rect.Right;
					p[2].Y = rect.Top + sy;

					p[0].X = rect.Right - sx;
					p[0].Y = rect.Top;
					break;
				case BalloonTailCorner.BottomRight:	// bottom-right
				// The default branch also catches any value outside the four named corners and
				// draws the bottom-right tail.
				default:
					p[1].X = rect.Right;
					p[1].Y = rect.Bottom;

					rect.Width -= rx;
					rect.Height -= ry;

					p[0].X = rect.Right;
					p[0].Y = rect.Bottom - sy;

					p[2].X = rect.Right - sx;
					p[2].Y = rect.Bottom;
					break;
				case BalloonTailCorner.BottomLeft:	// bottom-left
					p[1].X = rect.Left;
					p[1].Y = rect.Bottom;

					rect.X += rx;
					rect.Width -= rx;

					rect.Height -= ry;

					p[2].X = rect.Left;
					p[2].Y = rect.Bottom - sy;

					p[0].X = rect.Left + sx;
					p[0].Y = rect.Bottom;
					break;
			}

			return p;
		}
		#endregion

		#region IPersist

		protected override void Serialize(bool saving, IPersistBase pers) {
			// Only the arrow's start point is persisted, through these temporaries; after loading,
			// UpdateArrow rebuilds width and height from the tail corner.
			int x = 0, y = 0;

			base.Serialize(saving, pers);

			// Defaults match the constructor's values.
			pers.Serialize("TailFactor", ref tailFactor, 12);
			pers.Serialize("CornerRadius", ref cornerRadius, 5);
			pers.Serialize("Shadow", ref shadow, 3);
			pers.Serialize("UseArrow", ref useArrow, false);
			this.tailCorner = (BalloonTailCorner)pers.Serialize("TailCorner", (Enum)this.tailCorner, (Enum)BalloonTailCorner.TopLeft);

			if (saving == true) {
				x = this.arrowRect.X;
				y = this.arrowRect.Y;
			}

			pers.Serialize("ArrowX", ref x, 0);
			pers.Serialize("ArrowY", ref y, 0);

			if (saving == false) {
				this.arrowRect.X = x;
				this.arrowRect.Y = y;
				this.UpdateArrow();
			}

			this.arrowCap = (SerializableArrowCap)
				pers.Serialize("ArrowCap", this.arrowCap, null, default(ObjFlags));
		}
		#endregion

		#region Private Fields
		private int tailFactor;
		private int cornerRadius, shadow, old_cornerRadius, old_shadow;
		private SerializableArrowCap arrowCap;
		/// <summary>
		/// arrowRect's location is the arrow's start point and its Right and Bottom are the tail
		/// end, so its width and height may be negative.
		/// </summary>
		private Rectangle arrowRect, old_arrowRect;
		private BalloonTailCorner tailCorner;
		private bool useArrow;

		private struct BalloonArc {
			private Rectangle rectangle;
			private int startAngle;
			private int sweepAngle;

			public BalloonArc(int x, int y, int width, int height, int startAngle, int sweepAngle) {
				this.rectangle = new Rectangle(x, y, width, height);
				this.startAngle = startAngle;
				this.sweepAngle = sweepAngle;
			}

			public void AddToPath(GraphicsPath gp) {
				// A zero-sized arc box, from a corner radius of 0, adds a single point in place of
				// an arc, which leaves a sharp corner.
				if (this.rectangle.Width == 0 || this.rectangle.Height == 0) {
					gp.AddLine(this.rectangle.Location, this.rectangle.Location);
					return;
				}

				gp.AddArc(this.rectangle, this.startAngle, this.sweepAngle);
			}
		}
		#endregion
	}
}
