/*
 * Holds a vector shape as a GDI+ path and stretches it to fit the annotation's current rectangle.
 * Construction and loading record the path's integer bounds as both the object rectangle and the
 * reference rectangle `_org`. Painting maps `_org` onto whatever `ObjectRect` has since become, so
 * moves and resizes never rewrite the path points. Saving writes the raw points and point types,
 * and loading rebuilds the path and its reference bounds from them.
 */
namespace DravoTec.WinForms.Annotation
{
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Drawing.Drawing2D;
	using System.Drawing.Design;
	using System.Security.Permissions;
    using DravoTec.WinForms.DataGridDesign;
    using DravoTec.WinForms;
	using DravoTec.WinForms.Internal;

	public sealed class AnnotationPath : AnnotationObject
	{
		/// <summary>
		/// Path points stay in the coordinates they were created in; only the paint transform moves
		/// or scales them.
		/// </summary>
		GraphicsPath _i;
		/// <summary>
		/// Reference rectangle: the bounds of `_i` taken when it was set, used as the source side
		/// of the paint-time scaling.
		/// </summary>
		Rectangle _org;

		public AnnotationPath():
			base()
		{
		}

		public AnnotationPath(GraphicsPath path):
			this()
		{
			_i=path;
			Adjust();
			RefreshBounds();
		}

		void Adjust()
		{
			// Bounds are truncated to whole pixels, so a path spanning 0.6 to 10.4 gives X 0 and
			// Width 9.
			RectangleF rf=_i.GetBounds();
			ObjectRect=new Rectangle(
				(int)rf.X,
				(int)rf.Y,
				(int)rf.Width,
				(int)rf.Height);
				_org=ObjectRect;
		}

        /// <summary>
        /// Paths expose no resize handles, so a hit test against handles never reports a hit.
        /// </summary>
        internal override HitFlag HitTestHandles(Point pt)
        {
            return HitFlag.NoHit;
        }

		protected override void IntPaint(IGraphicsEx gx,
			bool hitTest,
			Rectangle r)
		{
			// adjust path to fill the region
			float scaleX, scaleY;
			// A zero-width or zero-height reference rectangle would make the scale factors divide
			// by zero, so nothing is drawn.
			if(_org.Width==0 || _org.Height == 0)
				return;
			else
			{
				scaleX=ObjectRect.Width/(float)_org.Width;
				scaleY=ObjectRect.Height/(float)_org.Height;
			}
			if(scaleX==0f || scaleY==0f)
				return;
			// transform in place
			Matrix m=gx.Transform;
			// Translate to the origin, scale, then translate to the target: with `_org`
			// (10,20,100,50) and `ObjectRect` (0,0,200,100), point (60,45) becomes (50,25), then
			// (100,50).
			gx.TranslateTransform(-_org.X,-_org.Y,
				MatrixOrder.Append);
			gx.ScaleTransform(scaleX, scaleY,
				MatrixOrder.Append);
			gx.TranslateTransform(ObjectRect.X,ObjectRect.Y,
				MatrixOrder.Append);
			gx.FillPath(FillBrush, _i);
			gx.DrawPath(BorderPen, _i);
			// The saved matrix is put back so that later painting on the same surface is not
			// shifted or scaled.
			gx.Transform=m;
		}

		protected override void Serialize(bool saving,
			IPersistBase pers)
		{
			if(saving)
			{	// serialize path points
				// The count is written first so loading knows how many x, y, type triples follow.
				int n=_i.PointCount;
				PointF[] p=_i.PathPoints;
				byte[] t=_i.PathTypes;
				// save global attributes
				pers.Serialize("Count", ref n, 0);
				// save point data
				for(int i=0; i<n; i++)
				{
					float x=p[i].X, y=p[i].Y;
					// Point types are bytes, but they pass through the persistence layer as
					// shorts.
					short s=t[i];
					pers.Serialize("",
						ref x, 0f);
					pers.Serialize("",
						ref y, 0f);
					pers.Serialize("",
						ref s, 0);
				}
			}
			else
			{
				int n=0;
				pers.Serialize("Count", ref n, 0);
				// A negative stored count is treated as an empty path.
				if(n<0)
					n=0;
				List<PointF> p=new List<PointF>();
				List<byte> t=new List<byte>();
				float x=0, y=0;
				short s=0;
				for(int i=0; i<n; i++)
				{
					pers.Serialize("", ref x, 0f);
					pers.Serialize("", ref y, 0f);
					pers.Serialize("", ref s, 0);
					p.Add(new PointF(x, y));
					t.Add((byte)s);
				}
				_i=new GraphicsPath(p.ToArray(), t.ToArray());
				// The rebuilt path's bounds become both the object rectangle and the new reference
				// rectangle.
				Adjust();
			}
			base.Serialize(saving, pers);
		}
	}
}
