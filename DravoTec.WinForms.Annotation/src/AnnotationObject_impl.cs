/*
 * Keeps an annotation's geometry in three rectangles and drives its painting, hit testing and
 * editing. Edits change ObjectRect; CommittedRect is the last accepted copy that painting and
 * moves start from; LayoutBounds is its normalized form, used for size, position and invalidation.
 * CommitBounds (and ResetBounds when restoring) copies one into the others. For attached objects,
 * SolveAttachPosition feeds pixel anchors to the host, and ComputeAttachedRect reads pixels back
 * from the host using AttachValues. Render and HitTest create FillBrush and BorderPen before
 * IntPaint and dispose them after, so the subclass always paints with fresh objects.
 */
namespace DravoTec.WinForms.Annotation
{
	using DravoTec.WinForms.Internal;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Windows.Forms;

	partial class AnnotationObject
	{
		/// <summary>
		/// Hands an anchor pixel and AttachValues by reference to the host's SolveAttach. In Point
		/// mode the anchor follows the alignments: Far horizontal and Near vertical on a rect
		/// spanning 10,20 to 60,50 give (60, 20). Elastic mode sends the top-left corner with
		/// values 0-1, then the bottom-right corner with values 2-3. A rejected point drops the
		/// object to AttachMode.None. HostContainer must be set, and AttachValues must hold 2 or 4
		/// entries for the mode.
		/// </summary>
		internal void SolveAttachPosition()
		{
			int ulX = 0, ulY = 0;
			switch (AttachState)
			{
				case AttachMode.None: break;

				case AttachMode.Point:
					switch (HorizontalAlignment)
					{
						case StringAlignment.Near: ulX = ObjectRect.X; break;
						case StringAlignment.Far: ulX = ObjectRect.Right; break;
						case StringAlignment.Center: ulX = (ObjectRect.X + ObjectRect.Right) / 2; break;
					}
					switch (VerticalAlignment)
					{
						case StringAlignment.Near: ulY = ObjectRect.Y; break;
						case StringAlignment.Far: ulY = ObjectRect.Bottom; break;
						case StringAlignment.Center: ulY = (ObjectRect.Y + ObjectRect.Bottom) / 2; break;
					}
					if (!HostContainer.SolveAttach(AttachOperation.FromLogical, ref ulX, ref ulY, ref AttachValues[0], ref AttachValues[1]))
						AttachState = AttachMode.None;
					break;
				
				case AttachMode.Elastic:
					ulX = ObjectRect.Left; ulY = ObjectRect.Top;
					if (!HostContainer.SolveAttach(AttachOperation.FromLogical, ref ulX, ref ulY, ref AttachValues[0], ref AttachValues[1]))
					{
						AttachState = AttachMode.None;
						break;
					}
					ulX = ObjectRect.Right; ulY = ObjectRect.Bottom;
					if (!HostContainer.SolveAttach(AttachOperation.FromLogical, ref ulX, ref ulY, ref AttachValues[2], ref AttachValues[3]))
						AttachState = AttachMode.None;
					break;
			}
		}

		
		/// <summary>
		/// Asks the host for pixel points from AttachValues and places bounds on them. Elastic mode
		/// builds the rectangle from both points, so the size goes negative when the second point
		/// lies left of or above the first. Point mode keeps the size and puts the aligned edge or
		/// centre on the point: Far with ulX 200 and width 50 gives X 150; Center with width 51
		/// gives 200 - 25 = 175. A failed call returns bounds unchanged.
		/// </summary>
		internal Rectangle ComputeAttachedRect(Rectangle bounds)
		{
			int ulX = 0, ulY = 0, lrX = 0, lrY = 0;

			switch (AttachState)
			{
				case AttachMode.None: break;
				
				case AttachMode.Elastic: 
					if (!HostContainer.SolveAttach(
						AttachOperation.FromRelative, 
						ref ulX, ref ulY, ref AttachValues[0], ref AttachValues[1]))
						break;

					if (!HostContainer.SolveAttach(
						AttachOperation.FromRelative, 
						ref lrX, ref lrY, ref AttachValues[2], ref AttachValues[3]))
						break;

					bounds.X = ulX;
					bounds.Y = ulY;
					bounds.Width = lrX-ulX;
					bounds.Height = lrY-ulY;
					break;

				case AttachMode.Point:
					if (!HostContainer.SolveAttach(
						AttachOperation.FromRelative, 
						ref ulX, ref ulY, ref AttachValues[0], ref AttachValues[1]))
						break;

					switch (HorizontalAlignment)
					{
						case StringAlignment.Near: 
							bounds.X = ulX; 
							break;
						
						case StringAlignment.Far: 
							bounds.X = ulX - bounds.Width;
							break;
						
						case StringAlignment.Center: 
							bounds.X = ulX - bounds.Width/2; 
							break;
					}

					switch (VerticalAlignment)
					{
						case StringAlignment.Near: 
							bounds.Y = ulY;
							break;
						
						case StringAlignment.Far: 
							bounds.Y = ulY - bounds.Height;
							break;
						
						case StringAlignment.Center: 
							bounds.Y = ulY - bounds.Height/2; 
							break;
					}
					break;
			}
			return bounds;
		}

		internal void Swap(ref int left, ref int right)
		{
			int t = right; right = left; left = t;
		}

		/// <summary>
		/// Uses the same half-size that HitTestHandles tests, so drawn and tested squares line up.
		/// </summary>
		internal void DrawDefaultHandles(IGraphicsEx gx, Rectangle first)
		{
			DrawHandles(gx, first, DefaultFlagValue);
		}

		/// <summary>
		/// Draws eight squares of side 2*hl centred on the corners and edge midpoints, walking
		/// clockwise from top-left. Odd sizes are split so the two steps sum to the full size:
		/// width 10 and height 7 give steps 5+5 across and 3+4 down.
		/// </summary>
		internal void DrawHandles(IGraphicsEx gx, Rectangle first, int hl)
		{
			int cx = first.Width / 2;
			int cy = first.Height / 2;
			int ceLf = cx + first.Width % 2;
			int ceBt = cy + first.Height % 2;

			first.Y = first.Top - hl;
			first.X = first.Left - hl;
			first.Width = 2 * hl;
			first.Height = 2 * hl;
			
			gx.FillRectangle(Brushes.Black, first);
			first.Offset(cx, 0);
			gx.FillRectangle(Brushes.Black, first);
			first.Offset(ceLf, 0);
			gx.FillRectangle(Brushes.Black, first);
			first.Offset(0, cy);
			gx.FillRectangle(Brushes.Black, first);
			first.Offset(0, ceBt);
			gx.FillRectangle(Brushes.Black, first);
			first.Offset(-ceLf, 0);
			gx.FillRectangle(Brushes.Black, first);
			first.Offset(-cx, 0);
			gx.FillRectangle(Brushes.Black, first);
			first.Offset(0, -ceBt);
			gx.FillRectangle(Brushes.Black, first);
			
		}

		internal void RefreshBounds()
		{
			CommitBounds(true);
		}
		
		/// <summary>
		/// When reAttach is set and the object is attached to a host, the attach values are first
		/// re-derived from the new pixels, which may also drop the attach mode.
		/// </summary>
		protected virtual void CommitBounds(bool reAttach)
		{
			if (reAttach && (AttachState != AttachMode.None) && (HostContainer != null))
				SolveAttachPosition();
			CommittedRect = ObjectRect;
			LayoutBounds = NormalizeRect(ObjectRect);
		}

		/// <summary>
		/// Example: X 100 with Width -30 becomes X 70 with Width 30. Flips and rotations can leave
		/// ObjectRect with negative sizes.
		/// </summary>
		internal Rectangle NormalizeRect(Rectangle objBounds)
		{
			Rectangle r = objBounds;
			if (r.Width < 0)
			{ int tmp = r.Width; r.Width = -tmp; r.X += tmp; }
			if (r.Height < 0)
			{ int tmp = r.Height; r.Height = -tmp; r.Y += tmp; }
			return r;
		}

		/// <summary>
		/// PatternIndex -1 means no hatch. A hatch uses the border colour as foreground and the
		/// fill colour as background. The caller disposes the returned brush.
		/// </summary>
		internal Brush CreateFillBrush()
		{
			Color col;
			if (PatternIndex != -1)
				return new HatchBrush((HatchStyle)PatternIndex, BorderLine.Color, FillColor);
			if (FillColor == Color.Transparent)
				col = Color.Empty;
			else
				col = FillColor;
			return new SolidBrush(col);
		}

		internal Pen CreatePen()
		{
			if (BorderLine.Color == Color.Transparent)
				return new Pen(Color.Transparent);

			Pen pen = BorderLine.CreatePen(Color.Empty);
			// Inset keeps a wide stroke inside the rectangle instead of centring it on the edge.
			pen.Alignment = PenAlignment.Inset;
			return pen;
		}

		/// <summary>
		/// None clears the values. With no values supplied, a zeroed array of 2 (Point) or 4
		/// (Elastic) is made, and the commit re-derives the values from the current position.
		/// Supplied values are kept as given.
		/// </summary>
		internal void SetAttach(AttachMode attMode, double[] data)
		{
			bool commitBounds = false;
			if (attMode == AttachMode.None)
				data = null;
			else if (data == null)
			{
				if (attMode == AttachMode.Point)
					data = new double[2];
				else if (attMode == AttachMode.Elastic)
					data = new double[4];
				commitBounds = true;
			}
			this.AttachValues = data;
			this.AttachState = attMode;
			CommitBounds(commitBounds);
		}

		/// <summary>
		/// Gets or sets the bounds of the annotation object in diagram coordinates listed in pixels. 
		/// </summary>
		public Rectangle ObjectBounds
		{
			get { return ObjectRect; }
			set
			{
				this.ObjectRect = value;
				RefreshBounds();
			}
		}
		/// <summary>
		/// Gets or sets whether the element should be painted before the diagram axes and data series are painted.
		/// </summary>
		public bool PaintBefore
		{
			get { return PaintFirst; }
			set { PaintFirst = value; }
		}
		/// <summary>
		/// Gets the object's attaching mode.
		/// </summary>
		protected virtual AttachMode ObjectAttachMode
		{
			get { return AttachState; }
		}
		/// <summary>
		/// Gets an array of doubles with points that describe the real-world boundaries of this annotation object. 
		/// Similar to bounds information but in diagram's coordinates (axes coordinates).
		/// </summary>
		/// <returns>Returns an array of doubles with points or null if annotation object is not attached.</returns>
		protected virtual double[] GetObjectAttachInfo()
		{
			return AttachValues;
		}

		/// <summary>
		/// The border detail attributes and Attach, like any unlisted attribute, return null.
		/// </summary>
		internal virtual object GetAttribute(StdAttr attribute, int id)
		{
			object obj = null;
			switch (attribute)
			{
				case StdAttr.Color:
					obj = FillColor;
					break;
				
				case StdAttr.Border:
					obj = BorderLine;
					break;

				case StdAttr.BorderColor:
				case StdAttr.BorderWidth:
				case StdAttr.BorderStyle:
				case StdAttr.Attach:
					break;
				
				case StdAttr.Enable:
					obj = Options;
					break;
				
				case StdAttr.Link:
					obj = LinkInfo;
					break;

				case StdAttr.Visible:
					obj = IsVisible;
					break;
				
				case StdAttr.Pattern:
					obj = PatternIndex;
					break;
			}
			return obj;
		}

		/// <summary>
		/// Unboxing throws InvalidCastException unless val is exactly the expected type, such as an
		/// int for Pattern. The BorderColor, BorderWidth and BorderStyle cases change the current
		/// BorderLine in place.
		/// </summary>
		internal virtual void SetAttribute(StdAttr attribute, int id, object val)
		{
			switch (attribute)
			{
				case StdAttr.Color:
					FillColor = (Color)val;
					break;
				
				case StdAttr.Border:
					BorderLine = (Line)val;
					break;
				
				case StdAttr.BorderColor:
					BorderLine.Color = (Color)val;
					break;
				
				case StdAttr.BorderWidth:
					BorderLine.Width = (int)val;
					break;
				
				case StdAttr.BorderStyle:
					BorderLine.Style = (DashStyle)val;
					break;
				
				case StdAttr.Attach:
					break;
				
				case StdAttr.Enable:
					Options = (Direction)val;
					break;
				
				case StdAttr.Link:
					LinkInfo = (Link)val;
					break;

				case StdAttr.Visible:
					IsVisible = (bool)val;
					break;
				
				case StdAttr.Pattern:
					PatternIndex = (int)val;
					break;
			}
		}

		/// <summary>
		/// Paints into a 1x1 white bitmap, shifted so pnt lands on pixel 0,0; any non-white pixel
		/// counts as a hit. Hidden objects and points outside Bounds are rejected before drawing.
		/// </summary>
		internal virtual HitFlag HitTest(Point pnt)
		{
			Rectangle bounds = Bounds;
			if (!IsVisible)
				return HitFlag.NoHit;

			if (!bounds.Contains(pnt))
				return HitFlag.NoHit;
			
			Bitmap bmp = new Bitmap(1, 1);
			bmp.SetPixel(0, 0, Color.White);
			Graphics g = Graphics.FromImage(bmp);
			g.TranslateTransform(-pnt.X, -pnt.Y);

			IGraphicsEx gx = new GraphicsEx(g);

			bool hit;
			int width;
			// A filled object is painted solid black so its interior counts. An unfilled one
			// paints only its border, at least 5 pixels wide, so thin outlines stay clickable.
			if (FillColor != Color.Transparent)
			{
				width = BorderLine.Width;
				FillBrush = new SolidBrush(Color.Black);
			}
			else
			{
				width = Math.Max(BorderLine.Width, 5);
				FillBrush = new SolidBrush(Color.Transparent);
			}
			
			BorderPen = new Pen(Color.Black, width);
			IntPaint(gx, true, CommittedRect);
			
			Color pColor = bmp.GetPixel(0, 0);
			hit = pColor.R != 255 || pColor.G != 255 || pColor.B != 255;

			FillBrush.Dispose(); FillBrush = null;
			BorderPen.Dispose(); BorderPen = null;
			bmp.Dispose();
			((IDisposable)gx).Dispose();

			if (!hit)
				return HitFlag.NoHit;

			// The move bit (17 with the low bit) and the modify bit are added only when allowed.
			uint hitFlags = (uint)HitFlag.Select;
			if ((Options & Direction.Level1) == Direction.Level1)
				hitFlags |= 17;
			if ((Options & Direction.Level2) == Direction.Level2)
				hitFlags |= (uint)HitFlag.Modify;

			return (HitFlag) hitFlags;
		}

		/// <summary>
		/// Tests the handles in DrawHandles' clockwise order, only for a visible, selected, movable
		/// object. Steps are half of ObjectRect's signed size, so on a flipped rectangle they run
		/// backwards and still reach its handles.
		/// </summary>
		internal virtual HitFlag HitTestHandles(Point pnt)
		{
			if (!this.IsVisible || !this.Highlighted)
				return HitFlag.NoHit;
			if ((Options & Direction.Level1) != Direction.Level1)
				return HitFlag.NoHit;

			Rectangle r = Rectangle.Empty;
			int x = (ObjectRect.Right - ObjectRect.Left) / 2;
			int y = (ObjectRect.Bottom - ObjectRect.Top) / 2;
			int mainCorner = 4;
			int otherCorner = 5;
			// When exactly one size is negative the rectangle is mirrored, so the two diagonal
			// corner values trade places.
			if ((x < 0 && y > 0) || (x > 0 && y < 0))
				Swap(ref mainCorner, ref otherCorner);

			r.Y = ObjectRect.Top - DefaultFlagValue;
			r.X = ObjectRect.Left - DefaultFlagValue; 
			r.Width = 2 * DefaultFlagValue; 
			r.Height = 2 * DefaultFlagValue;
			if (r.Contains(pnt))
				return (HitFlag)(1344 | mainCorner);

			r.Offset(x, 0);
			if (r.Contains(pnt)) 
				return (HitFlag)323;
		
			r.Offset(x, 0);
			if (r.Contains(pnt)) 
				return (HitFlag)(2368 | otherCorner);

			r.Offset(0, y);
			if (r.Contains(pnt)) 
				return (HitFlag)2114;

			r.Offset(0, y);
			if (r.Contains(pnt))
				return (HitFlag)(2624 | mainCorner);

			r.Offset(-x, 0);				
			if (r.Contains(pnt)) 
				return (HitFlag)579;

			r.Offset(-x, 0);				
			if (r.Contains(pnt)) 
				return (HitFlag)(1600 | otherCorner);

			r.Offset(0, -y);				
			if (r.Contains(pnt)) 
				return (HitFlag)1090;

			return HitFlag.NoHit;
		}
		/// <summary>
		/// Grows by 4 pixels while selected, so handle squares reaching 3 pixels past the edges
		/// fall inside the hit and repaint area.
		/// </summary>
		internal virtual Rectangle Bounds
		{
			get
			{
				Rectangle retVal = LayoutBounds;
				if (this.Highlighted)
					retVal.Inflate(4, 4);
				return retVal;
			}
		}
		/// <summary>
		/// Paints the annotation object.
		/// </summary>
		/// <param name="gx">A graphics object for drawing.</param>
		internal virtual void Render(IGraphicsEx gx)
		{
			if (!IsVisible)
				return;

			object oldObj = null;
			bool remove = false;
			// Only with a link, an external UI object or a collection event is the caption
			// formatted and gx.CurrentObject swapped; it is restored afterwards. Collection is
			// read here, so SetContainer must have run.
			if (LinkInfo != null || externalUIObject != null || Collection.HasEvent)
			{
				caption = Collection.FormatCurrentIndex();
				oldObj = gx.CurrentObject;
				gx.CurrentObject = externalUIObject ?? this;
				remove = true;
			}

			FillBrush = CreateFillBrush();
			BorderPen = CreatePen();
			IntPaint(gx, false, CommittedRect);

			FillBrush.Dispose(); FillBrush = null;
			BorderPen.Dispose(); BorderPen = null;

			if (!ObjectRect.Equals(CommittedRect))
				DrawOutline(gx);

			if (remove)
				gx.CurrentObject = oldObj;
		}

		/// <summary>
		/// Outlines the pending rectangle. A rectangle that lies wholly outside the window's client
		/// area draws nothing.
		/// </summary>
		internal virtual void DrawOutline(IGraphicsEx gx)
		{
			if (!IsVisible)
				return;

			Rectangle rect = NormalizeRect(ObjectRect);
			Control window = (Control)HostContainer.Window;
			Color lineColor = window.BackColor;
			Rectangle clientRect = new Rectangle(0, 0, window.Bounds.Width, window.Bounds.Height);
			Rectangle visibleRect = Rectangle.Intersect(rect, clientRect);
			if (AnnotationHelper.IsEmptyRect(visibleRect))
				return;

			if (Environment.OSVersion.Version.Major >= 6)
			{
				window.Refresh();
				gx.DrawRectangle(Pens.Black, rect);
				return;
			}

			// Reversible lines are drawn in screen coordinates, and each edge only if it lies
			// inside the client area.
			visibleRect = window.RectangleToScreen(visibleRect);
			if (rect.X >= clientRect.X)
				ControlPaint.DrawReversibleLine(new Point(visibleRect.X, visibleRect.Top), new Point(visibleRect.X, visibleRect.Bottom), lineColor);
			if (rect.Right <= clientRect.Right)
				ControlPaint.DrawReversibleLine(new Point(visibleRect.Right, visibleRect.Top), new Point(visibleRect.Right, visibleRect.Bottom), lineColor);
			if (rect.Y >= clientRect.Y)
				ControlPaint.DrawReversibleLine(new Point(visibleRect.Left, visibleRect.Y), new Point(visibleRect.Right, visibleRect.Y), lineColor);
			if (rect.Bottom <= clientRect.Bottom)
				ControlPaint.DrawReversibleLine(new Point(visibleRect.Left, visibleRect.Bottom), new Point(visibleRect.Right, visibleRect.Bottom), lineColor);
		}

		internal virtual void PaintHandles(IGraphicsEx gx)
		{
			DrawDefaultHandles(gx, LayoutBounds);
		}
		internal virtual void OnSelectionChanged(bool selected)
		{
		}

		internal virtual bool IsSelected()
		{
			return Highlighted;
		}
		/// <summary>
		/// Bounds depends on Highlighted, so the larger selected area is invalidated while the flag
		/// is still set on deselect, and after it is set on select.
		/// </summary>
		internal virtual void SetSelected(bool fSelected)
		{
			if (fSelected == Highlighted)
				return;

			if (Highlighted)
				Invalidate();
			Highlighted = fSelected;
			if (fSelected)
				Invalidate();
		}

		internal virtual bool HasText()
		{
			return false;
		}

		internal void MoveBy(int deltaX, int deltaY, bool commitBounds)
		{
			MoveBounds(deltaX, deltaY, commitBounds, true);
		}
		
		/// <summary>
		/// Always offsets from CommittedRect, so uncommitted calls during a drag take the total
		/// offset: committed X 10, moved by 5 and then by 8, ends at 18, not 23.
		/// </summary>
		internal virtual void MoveBounds(int deltaX, int deltaY, bool commitBounds, bool reAttach)
		{
			this.ObjectRect = this.CommittedRect;
			this.ObjectRect.Offset(deltaX, deltaY);
			if (commitBounds)
				CommitBounds(reAttach);
		}

		internal virtual void MoveBy(int deltaX, int deltaY)
		{
			MoveBounds(deltaX, deltaY, true, false);
		}

		internal void ResizeBy(int deltaX, int deltaY, bool commitBounds, HitFlag sizeOperation)
		{
			ResizeBounds(deltaX, deltaY, commitBounds, sizeOperation, true);
		}

		/// <summary>
		/// Flags are tested one by one, so combined flags move two edges. SizeUp moves the top edge
		/// and keeps the bottom: Y 50, Height 40 and deltaY 10 give Y 60, Height 30.
		/// </summary>
		internal virtual void ResizeBounds(int deltaX, int deltaY, bool commitBounds, HitFlag sizeOperation, bool reAttach)
		{
			this.ObjectRect = this.CommittedRect;
			if ((sizeOperation & HitFlag.SizeUp) == HitFlag.SizeUp)
			{
				ObjectRect.Y += deltaY;
				ObjectRect.Height -= deltaY;
			}
			if ((sizeOperation & HitFlag.SizeDown) == HitFlag.SizeDown)
				ObjectRect.Height += deltaY;
			if ((sizeOperation & HitFlag.SizeLeft) == HitFlag.SizeLeft)
			{
				ObjectRect.X += deltaX;
				ObjectRect.Width -= deltaX;
			}
			if ((sizeOperation & HitFlag.SizeRight) == HitFlag.SizeRight)
				ObjectRect.Width += deltaX;
			
			if (commitBounds)
				CommitBounds(reAttach);
		}
		/// <summary>
		/// Size -1 swaps the edges in place, giving a negative size over the same area. Otherwise
		/// the rectangle is mirrored across size pixels: size 100 maps top 10 and bottom 30 to top
		/// 70 and bottom 90.
		/// </summary>
		internal virtual void FlipBounds(bool horizontal, int size)
		{
			Rectangle objFlipped = ObjectRect;
			if (horizontal)
				if (size != -1)
					ObjectRect = Rectangle.FromLTRB(objFlipped.Left, size - objFlipped.Bottom, objFlipped.Right, size - objFlipped.Top);
				else
					ObjectRect = Rectangle.FromLTRB(objFlipped.Left, objFlipped.Bottom, objFlipped.Right, objFlipped.Top);
			else
				if (size != -1)
					ObjectRect = Rectangle.FromLTRB(size - objFlipped.Right, objFlipped.Top, size - objFlipped.Left, objFlipped.Bottom);
				else
					ObjectRect = Rectangle.FromLTRB(objFlipped.Right, objFlipped.Top, objFlipped.Left, objFlipped.Bottom);

			RefreshBounds();
		}

		/// <summary>
		/// An empty point, as Rotate passes, means ObjectRect's centre, rounded up. Example: L0 T0
		/// R10 B4 about (5,2), rotated clockwise, becomes L7 T-3 R3 B7, with width -4, which the
		/// commit normalizes.
		/// </summary>
		internal virtual void RotateBounds(bool clockWise, Point pn)
		{
			if (pn.IsEmpty)
			{
				pn.X = (ObjectRect.Left + ObjectRect.Right + 1) / 2;
				pn.Y = (ObjectRect.Top + ObjectRect.Bottom + 1) / 2;
			}

			ObjectRect.Offset(-pn.X, -pn.Y);
			if (clockWise)
				ObjectRect = Rectangle.FromLTRB(-ObjectRect.Top, ObjectRect.Left, -ObjectRect.Bottom, ObjectRect.Right);
			else
				ObjectRect = Rectangle.FromLTRB(ObjectRect.Top, -ObjectRect.Left, ObjectRect.Bottom, -ObjectRect.Right);
			ObjectRect.Offset(pn.X, pn.Y);
			RefreshBounds();
		}
		/// <summary>
		/// With allowTempInvalidBounds false, ObjectRect stays uncommitted, and Render outlines it.
		/// </summary>
		internal virtual void SetBounds(Rectangle rc, bool allowTempInvalidBounds)
		{
			this.ObjectRect = rc;
			if (allowTempInvalidBounds)
				RefreshBounds();
		}
		internal virtual Rectangle Rectangle
		{
			get { return CommittedRect; }
		}
		/// <summary>
		/// Adds the border width so thick borders repaint too.
		/// </summary>
		internal virtual void Invalidate()
		{
			if (this.HostContainer != null)
			{
				Rectangle rGrip = Bounds;
				rGrip.Inflate(BorderLine.Width, BorderLine.Width);
				HostContainer.Invalidate(rGrip);
			}
		}
		/// <summary>
		/// Saves ObjectRect for ResetBounds and reports whether p1 and p2 differ. A pending
		/// uncommitted edit is left untouched.
		/// </summary>
		internal virtual bool ApplyDrag(Point p1, Point p2)
		{
			int width, height, centerX, centerY;

			SavedBounds = ObjectRect;
			bool changed = p1.X != p2.X || p1.Y != p2.Y;
			if (!ObjectRect.Equals(CommittedRect))
				return changed;

			if (AttachState == AttachMode.None)
			{
				if (changed)
				{
					AnnotationHelper.UpdateBounds(ref ObjectRect, p1, p2);
					CommitBounds(false);
				}
				return changed;
			}

			// Attached objects are first placed from their relative values; Refresh passes equal
			// points to do only this.
			ObjectRect = ComputeAttachedRect(ObjectRect);
			// In Point mode, width and height both scale about the centre by p1.X/p2.X: 100 by 40
			// with p1.X 3 and p2.X 2 gives 150 by 60.
			if (changed && AttachState != AttachMode.Elastic)
			{
				width = (this.ObjectRect.Width) * p1.X/p2.X;
				height =(this.ObjectRect.Height) * p1.X/p2.X;
				centerX =(this.ObjectRect.Right+this.ObjectRect.Left)/2;
				centerY =(this.ObjectRect.Bottom+this.ObjectRect.Top)/2;
				ObjectRect.X = centerX - width/2;
				ObjectRect.Width = width;
				ObjectRect.Y = centerY - height/2;
				ObjectRect.Height = height;
			}

			// No re-attach, so the stored relative values stay unchanged.
			CommitBounds(false);
			return changed;
		}

		internal virtual void ResetBounds()
		{
			this.CommittedRect = this.ObjectRect = this.SavedBounds;
			this.LayoutBounds = NormalizeRect(this.ObjectRect);
		}

		internal virtual AttachMode AttachedPosition
		{
			get { return AttachState; }
		}

		/// <summary>
		/// A null collection clears the host; an existing link is rebound to the new host.
		/// </summary>
		internal virtual void SetContainer(Annotations axes)
		{
			this.Collection = axes;
			if (axes == null)
				this.HostContainer = null;
			else
				this.HostContainer = axes.Container;

			if (LinkInfo != null)
			{
				LinkInfo.Init(this, this.HostContainer as ILinkHost);
			}
		}


		/// <summary>
		/// Hit test the current annotation object.
		/// </summary>
		/// <param name="x">X coordinate in screen pixels.</param>
		/// <param name="y">Y coordinate in screen pixels.</param>
		/// <returns>Returns a HitFlag corresponding to hit result type.</returns>
		internal virtual HitFlag HitTestCoords(int x, int y)
		{
			return HitFlag.NoHit;
		}
		
		internal virtual int CompareCustom(object p, object q, AnnObjCustCmd cmd)
		{
			return -1;
		}
	}
}
