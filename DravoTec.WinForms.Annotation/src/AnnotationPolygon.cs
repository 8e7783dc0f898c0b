/*
 * A polygon annotation that keeps its vertices in a growable point array, where vertexCount counts
 * the used entries and capacity the allocated length. While the polygon is being drawn,
 * HitTestCoords appends a vertex at each click and ResizeBounds drags the active vertex. A
 * ResizeBounds call with keepAspectRatio set ends creation and commits the bounds. Moves,
 * rotations, flips and drags change the vertices directly, and UpdateBounds derives ObjectRect as
 * the box around them. ApplyDrag keeps a copy of the vertices that ResetBounds can restore.
 */
namespace DravoTec.WinForms.Annotation
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using DravoTec.WinForms.Internal;
	/// <summary>
	/// Represents a polygon
	/// </summary>
	public sealed class AnnotationPolygon : AnnotationObject
	{
		/// <summary>
		/// activeVertex is the index of the vertex being dragged, or -1 when none is; anchor holds
		/// that vertex's position when it was grabbed or placed.
		/// </summary>
		int vertexCount, activeVertex;
		Point anchor;
		bool creating;
		/// <summary>
		/// capacity can exceed vertexCount, so loops run to vertexCount rather than to the array
		/// length.
		/// </summary>
		private int capacity;
		private bool closed;
		private System.Drawing.Point[] vertices, savedVertices;
		/// <summary>
		/// Used both as the side of the square vertex handles and as the step in which the array
		/// grows.
		/// </summary>
		private const int BlockSize=4;

		/// <summary>
		/// Initializes an instance of the <see cref="AnnotationPolygon"/> class
		/// </summary>
		public AnnotationPolygon()
		{
			activeVertex=-1;
			vertexCount=0;
			vertices=null;
			capacity=0;
			closed=true;
		}

		/// <summary>
		/// Initializes an instance of the <see cref="AnnotationPolygon"/> class
		/// </summary>
		/// <param name="points">Points of polygon</param>
		public AnnotationPolygon(Point [] points) : this ()
		{
			this.Vertices = points;
		}

		override internal HitFlag HitTestHandles(Point p)
		{
			int i=0;
			Rectangle r=new Rectangle();

			// Handles respond only when the object is visible and highlighted, is not being
			// created, and has the Level1 option set.
			if ( !IsVisible || !Highlighted || creating || (Options & Direction.Level1) != Direction.Level1 )
				return HitFlag.NoHit;
			while ( i<vertexCount )
			{	
				// The handle is a 4x4 square starting 2 pixels up and left, so a vertex at (10,10)
				// is hit anywhere from 8 to 11 on each axis.
				r = new Rectangle(vertices[i].X-2, vertices[i].Y-2, BlockSize, BlockSize);
				if ( r.Contains(p) )
				{
					// Recording the vertex and its start lets ResizeBounds place it from the
					// anchor instead of adding offsets up on each call.
					this.activeVertex = i;
					this.anchor = vertices[i];
					return HitFlag.VertexHit | HitFlag.ObjectHit;
				}
				i++;
			}
			return HitFlag.NoHit;
		}

		override internal void PaintHandles(IGraphicsEx gx)
		{
			int i = 0;
			Rectangle r = new Rectangle();

			if ( !creating )
			{
				while ( i<vertexCount )
				{
					r = new Rectangle(vertices[i].X-2, vertices[i].Y-2, BlockSize, BlockSize);
					gx.FillRectangle(Brushes.Black, r);
					i++;
				}
			}
		}

		override internal void MoveBounds( int dx, int dy, bool adjustment, bool followPoints )
		{
			int n=0;
			Rectangle r1, r2;
			int dX, dY;
			r1 = this.ObjectRect;
			r2 = this.CommittedRect;
			// The vertices move by dx minus the offset between the current and committed
			// rectangles; with dX=3 and dx=5 they shift by 2.
			dX = r1.Left-r2.Left;
			dY = r1.Top-r2.Top;
			if ( vertices != null )
			{
				while ( n<vertexCount )
				{
					vertices[n].X += dx-dX;
					vertices[n].Y += dy-dY;
					n++;
				}
			}
			base.MoveBounds( dx, dy, adjustment, followPoints );
		}

		override internal HitFlag HitTestCoords( int x, int y )
		{
			this.anchor.X = x;
			this.anchor.Y = y;
			// Appends a vertex at the click; on the first click a second copy is added so there is
			// a free end to drag.
			this.SetVertex( vertexCount, x, y );
			if ( vertexCount == 1 )
				this.SetVertex( vertexCount, x, y );
			this.activeVertex = vertexCount - 1;
			RecalcBounds();
			return HitFlag.Capture;
		}
		
		override internal void ResizeBounds( int dx, int dy, bool keepAspectRatio, HitFlag hitResult, bool adjust )
		{
			Point[] Td;
			if ( vertexCount == 0 )
				creating = true;
			if ( activeVertex < 0 )
				return;
			// Each call restarts from the anchor, so dx and dy are offsets from where the vertex
			// was grabbed, not increments.
			vertices[activeVertex] = anchor;
			if ( (hitResult & HitFlag.SizeUp) == HitFlag.SizeUp )
				vertices[activeVertex].Y += dy;
			if ( (hitResult & HitFlag.SizeDown) == HitFlag.SizeDown )
				vertices[activeVertex].Y += dy;
			if ( (hitResult & HitFlag.SizeLeft) == HitFlag.SizeLeft )
				vertices[activeVertex].X += dx;
			if ( (hitResult & HitFlag.SizeRight) == HitFlag.SizeRight )
				vertices[activeVertex].X += dx;
			// When creation ends, the last vertex (the one following the pointer) is dropped and
			// the array is trimmed to the exact count.
			if ( keepAspectRatio )
			{
				if ( creating )
				{
					creating = false;
					vertexCount--;
					this.capacity = vertexCount;
					Td = new Point[this.capacity];
					Array.Copy( this.vertices, 0, Td, 0, vertexCount );
					vertices = Td;
				}
				this.UpdateBounds();
				CommitBounds(adjust);
			}
		}

		override internal void RotateBounds(bool clockwise, Point p)
		{
			Point t=Point.Empty;
			Rectangle r;
			int i=0;

			// An empty point means rotating about the centre of the object rectangle, rounded up.
			if ( p.IsEmpty )
			{
				r = this.ObjectRect;
				p.X = (r.Left+r.Right+1)/2;
				p.Y = (r.Top+r.Bottom+1)/2;
			}
			while ( i<vertexCount )
			{
				// t keeps the old coordinates because X is overwritten before Y is computed.
				t = vertices[i];
				// A quarter turn about p: clockwise, (1,0) around the origin becomes (0,1), which
				// is clockwise with Y pointing down.
				vertices[i].X = p.X + (clockwise ? -(t.Y-p.Y) : t.Y-p.Y);
				vertices[i].Y = p.Y - (clockwise ? -(t.X-p.X) : t.X-p.X);
				i++;
			}
			RefreshBounds();
		}


		override internal void FlipBounds(bool mh, int eb)
		{
			Point n=Point.Empty;
			Rectangle r;
			int i=0;

			base.FlipBounds(mh, eb);
			// A non-negative eb mirrors both axes about the same coordinate; otherwise the
			// object centre is used.
			if ( eb >= 0 )
				n.Y = n.X = eb;
			else
			{
				r = this.ObjectRect;
				n.X = r.Left + r.Width/2;
				n.Y = r.Top + r.Height/2;
			}
			// The mirror is taken across n: with n.X=50, x=30 becomes 70.
			while ( i<vertexCount )
			{
				if ( mh )
					vertices[i].Y = n.Y-(vertices[i].Y-n.Y);
				else
					vertices[i].X = n.X-(vertices[i].X-n.X);
				i++;
			}
		}


		override protected void IntPaint(IGraphicsEx gx, bool hitTest, Rectangle r)
		{
			int i=0, n=vertexCount-1;

			if ( vertexCount > 1 )
			{
				if ( creating )
				{
					// While drawing, only the segment from the previous vertex to the active one
					// is painted, which needs activeVertex to be at least 1.
					gx.DrawLine( BorderPen, vertices[activeVertex-1].X, vertices[activeVertex-1].Y, vertices[activeVertex].X, vertices[activeVertex].Y );
				}
				else if ( closed && vertexCount > 2 )
				{
					gx.FillPolygon(FillBrush, this.vertices);
					gx.DrawPolygon(BorderPen, this.vertices);
				}
				else
				{
					// With closed unset or two vertices, the segments are drawn as an open line.
					while ( i<n )
					{
						gx.DrawLine( BorderPen, vertices[i].X, vertices[i].Y, vertices[i+1].X, vertices[i+1].Y );					
						i++;
					}
				}
			}
		}					

		override internal void DrawOutline(IGraphicsEx gx)
		{			
			Point p1=Point.Empty, p2=Point.Empty;
			int i=0, n=vertexCount-1;
			Control wd;
			Rectangle el;
			Color bc;

			wd = (Control) HostContainer.Window;
			// Lines are clipped to the window's client area in screen coordinates before being
			// drawn.
			el = wd.RectangleToScreen(wd.ClientRectangle);
			bc = wd.BackColor;
			
			while ( i<n )
			{
				p1 = wd.PointToScreen(vertices[i]);
				p2 = wd.PointToScreen(vertices[i+1]);
				if ( AnnotationHelper.ClipLine(ref p1, ref p2, ref el) )
					ControlPaint.DrawReversibleLine(p1, p2, bc);
				i++;
			}
			// The closing edge from the last vertex back to the first is added only for a finished
			// closed shape.
			if ( closed && vertexCount>2 && !creating )
			{
				p1 = wd.PointToScreen(vertices[n]);
				p2 = wd.PointToScreen(vertices[0]);
				if ( AnnotationHelper.ClipLine(ref p1, ref p2, ref el) )
					ControlPaint.DrawReversibleLine(p1, p2, bc);
			}
		}

		override internal bool ApplyDrag( Point f, Point s )
		{
			int i=0;
			Rectangle or;
			bool b;
			or = this.ObjectRect;
			b = base.ApplyDrag( f, s );
			if ( this.vertices!=null )
			{
				if ( b )
				{
					// When the base accepts the drag, the vertices are saved and scaled by f/s
					// with integer division: x=30, f.X=2, s.X=3 gives 20.
					this.savedVertices = new Point[this.vertices.Length];
					this.vertices.CopyTo(this.savedVertices,0);
					while ( i<vertexCount )
					{
						this.vertices[i].X = this.vertices[i].X*f.X/s.X;
						this.vertices[i].Y = this.vertices[i].Y*f.Y/s.Y;
						i++;
					}
				}
				else if ( AttachState != AttachMode.None )
				{
					while ( i<vertexCount )
					{
						// Otherwise, if attached, the vertices follow the shift the base call
						// applied to the object rectangle.
						this.vertices[i].X = this.vertices[i].X-or.X+this.ObjectRect.X;
						this.vertices[i].Y = this.vertices[i].Y-or.Y+this.ObjectRect.Y;
						i++;
					}
				}
			}
			return b;
		}

		override internal void ResetBounds()
		{
			Rectangle r1, r2;
			// A scaled shape gets its saved vertices back; otherwise it is moved back by the
			// offset between the saved and layout bounds.
			if ( this.savedVertices != null )
			{
				base.ResetBounds();
				this.vertices = this.savedVertices;
			}
			else
			{
				r1 = this.SavedBounds;
				r2 = this.LayoutBounds;
				this.MoveBounds( r1.X-r2.X, r1.Y-r2.Y, true, false );
			}
			// Cleared so a later reset cannot restore a stale copy.
			this.savedVertices = null;
		}

		/// <summary>
		/// Gets a count of the vertices
		/// </summary>
		public int NumVertex
		{
			get
			{
				return this.vertexCount;
			}
		}

		/// <summary>
		/// Gets or sets the vertices of the polygon
		/// </summary>
		public ICollection Vertices
		{		
			get
			{
				// The internal array is returned and may be longer than NumVertex.
				return (ICollection) this.vertices;
			}		
			set
			{
				// The values are copied into a new array of exactly their count.
				this.vertices = new Point[value.Count];
				value.CopyTo( vertices, 0 );
				this.capacity=this.vertexCount=this.vertices.Length;
				RecalcBounds();
			}
		}

		internal void SetVertex( int i, int x, int y )
		{
			Point[] Td=null;
			int Od;
			// Writing past the count makes the count i+1; any skipped entries stay at (0,0).
			if ( i>=this.vertexCount )
			{
				this.vertexCount = i+1;
				if (vertexCount > this.capacity)
				{
					Od = this.capacity;
					// The capacity is rounded up to a multiple of four: a count of 5 gives 8.
					this.capacity = (vertexCount + BlockSize - 1)/BlockSize*BlockSize;
					if ( this.vertices==null )
						this.vertices = new Point[this.capacity];
					else
					{
						Td = new Point[this.capacity];
						Array.Copy( this.vertices, 0, Td, 0, Od );
						this.vertices = Td;
					}
				}
			}
			if ( this.vertices!=null )
			{
				this.vertices[i].X = x;
				this.vertices[i].Y = y;
			}
		}

		private void UpdateBounds()
		{
			int x1, x2, y1, y2, n=1;
			// Needs at least one vertex, because it starts from vertices[0].
			x1=x2=this.vertices[0].X;
			y1=y2=this.vertices[0].Y;

			while ( n<vertexCount)
			{
				x1 = Math.Min(x1, this.vertices[n].X);
				x2 = Math.Max(x2, this.vertices[n].X);
				y1 = Math.Min(y1, this.vertices[n].Y);
				y2 = Math.Max(y2, this.vertices[n].Y);
				n++;
			}
			// A single vertex gives a rectangle of zero width and height.
			this.ObjectRect = Rectangle.FromLTRB(x1, y1, x2, y2);
		}
		
		/// <summary>
		/// Recalculates bounds to fit all vertices
		/// </summary>
		public void RecalcBounds()
		{
			this.UpdateBounds();
			RefreshBounds();
		}

		/// <summary>
		/// Gets or sets the value indicating whether shape is really closed
		/// </summary>
		public bool Closed
		{		
			get
			{
				return this.closed;
			}		
			set
			{
				this.closed = value;
			}
		}
		
		protected override void Serialize(bool saving, IPersistBase pers)
		{
			pers.Serialize("Closed", ref this.closed, true);
			if ( !saving )
				this.vertices = new Point[0];
			this.vertices = (Point[]) pers.Serialize("Vertices", this.vertices, null, ObjFlags.ListSerialize);
			// The loaded array sets both the count and the capacity, since it holds exactly the
			// stored points.
			if ( !saving )
				this.capacity=this.vertexCount=this.vertices.Length;
			base.Serialize(saving, pers);
		}
	}
}
