/*
 * Projects integer 3D points to screen points and draws shaded chart shapes on an IGraphicsEx
 * surface: box and trapezoid bars, cylinders, cones, pyramids, spheres and pie slices. SelectView
 * must run first to fix the centre, scale, offsets and depth range that Transform and
 * ApplyPerspective read. SelectColor then builds the pens and brushes that Plane, Trapezoid and
 * the round shapes choose from per face, and EndPaint or Dispose releases them. Transform either
 * rotates with perspective or applies a fixed oblique shift, depending on the shared Attributes3D,
 * and with 3D disabled Project passes x and y through unchanged. Faces are culled by the sign of a
 * normal computed from their first three transformed corners.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// Keeps mutable state between calls: the view set by SelectView, the pens and brushes from the
	/// last SelectColor, and the pen position of MoveTo3D and LineTo3D, so calls on one instance
	/// must follow that order.
	/// </summary>
	internal sealed class Renderer3D : IEngine3D, IDisposable
	{

		#region constants
		/// <summary>
		/// Share of z that the oblique projection adds to x and subtracts from y; for z = 100 both
		/// shifts are (int)(100 * 0.35355) = 35 pixels.
		/// </summary>
		internal const double ObliqueX = 0.35355;
		internal const double ObliqueY = 0.35355;
		/// <summary>
		/// Caps the side count in BuildCircle and sizes the ring buffers in Pyramid, so a ring
		/// never outgrows its buffer.
		/// </summary>
		private const int MaxRoundPoints = 32; // max. number of points to build a round figure
		#endregion

		#region properties and fields
		/// <summary>
		/// Read on every call, so changes to angles, Rotated, Enabled, Shadow or Perspective apply
		/// to the next projection without rebuilding the engine.
		/// </summary>
		private Attributes3D attributes = null;
		/// <summary>
		/// Pivot for rotation in Transform; SelectView sets it to the middle of the output
		/// rectangle.
		/// </summary>
		private int centerX = 0;
		private int centerY = 0;
		/// <summary>
		/// Scale and offset chosen by SelectView so the rotated view box fits the output; Transform
		/// applies them only on the rotated path.
		/// </summary>
		private double scaleX;
		private double scaleY;
		private int offsetX = 0;
		private int offsetY;
		/// <summary>
		/// Depth range of the transformed view box found by SelectView; ApplyPerspective maps z
		/// across this range to its shrink ratio.
		/// </summary>
		private int maxZ;
		private int minZ;
		/// <summary>
		/// Last colour passed to SelectColor; the gradients in CreateSideBrush, the pyramid side
		/// shading, Sphere and PieSlice are derived from it.
		/// </summary>
		private Color baseColor;
		/// <summary>
		/// Pens and brushes built by SelectColor and disposed by ReleaseGraphics; drawing code
		/// tests shadowBrush and sideBrush for null to choose between shaded faces and the caller's
		/// plain brush.
		/// </summary>
		private Brush sideBrush;
		private Brush shadowBrush;
		private Brush lightBrush;
		private Pen lightPen;
		private Pen darkPen;
		private Pen mainPen;
		private Pen shadowPen;
		private Pen lightBorderPen;
		private Pen sidePen;
		/// <summary>
		/// Screen position left by MoveTo3D and advanced by LineTo3D.
		/// </summary>
		private Point currentPoint;
		/// <summary>
		/// Built on first use in CreateSideBrush and then reused by every side gradient;
		/// ReleaseGraphics leaves it in place.
		/// </summary>
		private Blend sideBlend = null;

		#endregion

		#region static methods

		internal static Renderer3D CreateDefault()
		{
			// The engine keeps a reference to attr, so the settings made after construction still
			// reach it; the result has 3D disabled and no rotation, so Project returns x and y
			// unchanged.
			Attributes3D attr = new Attributes3D(null);
			Renderer3D engine = new Renderer3D(attr);

			attr.AngleX = 0;
			attr.AngleY = 0;
			attr.Rotated = false;
			attr.Enabled = false;

			return engine;
		}

		#endregion

		#region constructor
		public Renderer3D(Attributes3D attr)
		{
			attributes = attr;
			// Unit scale keeps ApplyScale an identity until SelectView chooses real ratios.
			scaleX = 1.0;
			scaleY = 1.0;
		}
		#endregion

		#region IDisposable Members

		void System.IDisposable.Dispose()
		{
			// Only the pens and brushes made by SelectColor are released; the Attributes3D is not
			// touched.
			this.ReleaseGraphics();
		}

		#endregion

		#region DravoTec.WinForms.Internal.IEngine3D Members

		/// <summary>
		/// These interface properties read straight through to attributes on every call.
		/// </summary>
		int DravoTec.WinForms.Internal.IEngine3D.AngleX
		{
			get { return attributes.AngleX; }
		}

		int DravoTec.WinForms.Internal.IEngine3D.AngleY
		{
			get { return attributes.AngleY; }
		}

		bool DravoTec.WinForms.Internal.IEngine3D.Rotated
		{
			get { return attributes.Rotated; }
		}

		Shadow DravoTec.WinForms.Internal.IEngine3D.Shadow
		{
			get { return attributes.Shadow; }
		}

		// calculates the transformed (x,y) coordinate for the given 3D point
		public Point Project(ref DravoTec.WinForms.Internal.Point3D p)
		{
			// With 3D off the z coordinate is dropped and no scale or offset is applied.
			if (!attributes.Enabled)
				return new Point(p.x, p.y);

			// Transform edits its argument in place, so it works on a copy and the caller's point
			// stays unchanged even though it is passed by ref.
			DravoTec.WinForms.Internal.Point3D pp = p;
			this.Transform(ref pp);
			return new Point(pp.x, pp.y);
		}

		public Point[] ProjectPoints(DravoTec.WinForms.Internal.Point3D[] pts, int cPts)
		{
			// Only the first cPts entries are projected; a count larger than pts throws
			// IndexOutOfRangeException.
			Point[] pfx = new Point[cPts];

			for (int i = 0; i < cPts; i++)
				pfx[i] = this.Project(ref pts[i]);

			return pfx;
		}

		public void Transform(ref DravoTec.WinForms.Internal.Point3D p)
		{
			// Rotated path: move the centre to the origin, flip y, rotate, apply perspective, undo
			// the centring, then scale and offset into the view chosen by SelectView.
			if (attributes.Rotated)
			{
				// 3D rotation
				p.x -= centerX;
				// Flipping makes y grow upward for RotatePoint; the same flip after rotation
				// restores screen order.
				p.y = centerY - p.y;	// y axis is inverted in windows reference frame

				// compute rotated point
				attributes.RotatePoint(ref p);

				// Perspective runs while the point is still relative to the centre, so the shrink
				// pulls points toward the view centre rather than toward the screen origin.
				this.ApplyPerspective(ref p);

				p.x += centerX;
				p.y = centerY - p.y;	// y axis is inverted in windows reference frame

				// resize to selected view
				this.ApplyScale(ref p);

				// move (0, 0, 0) to center
				p.x += offsetX;
				// The offsets move the scaled box so its projected extent is centred in the output
				// rectangle.
				p.y += this.offsetY;
			}
			else
			{
				// Cavalier projection

				int zThenX = p.z;

				p.z += (int)(-p.x * ObliqueY + p.x * ObliqueX);
				// z is saved before it is touched so both shifts use the original depth; for (10,
				// 20, 100) the result is x = 10 + 35 = 45 and y = 20 − 35 = −15.
				p.x += (int)(zThenX * ObliqueX);
				p.y -= (int)(zThenX * ObliqueY);
			}
		}

		public void Resize(ref DravoTec.WinForms.Internal.RECT rc, int ex, int ey, int ez)
		{
		}

		/// <summary>
		/// Builds the eight corners of a box spanning output in x and y and running from cx to
		/// fDepth in z, transforms them and records their x, y and z extents; it then picks a scale
		/// no larger than 1 and offsets that centre the projected box in output, and keeps the z
		/// range for ApplyPerspective.
		/// </summary>
		public void SelectView(ref DravoTec.WinForms.Internal.RECT coord, ref DravoTec.WinForms.Internal.RECT output, int cx, int fDepth)
		{
			// looks for the scale and offset that show the whole box inside [output]

			double ratioX = 0.0, ratioY = 0.0;

			int i;
			int minX, minY, maxX, maxY;
			DravoTec.WinForms.Internal.Point3D [] pts = new DravoTec.WinForms.Internal.Point3D[8];

			// Transform applies scaleX, scaleY and the offsets, so they are reset first; otherwise
			// the previous view would distort the extents measured below.
			this.scaleY = this.scaleX = 1.0;
			this.offsetY = this.offsetX = 0;

			// Integer midpoint; for left 0 and right 401 centerX is 200.
			centerX = (output.right + output.left) / 2;
			centerY = (output.top + output.bottom) / 2;

			// front side of the box
			pts[0].x = pts[1].x = output.left;
			pts[0].y = pts[1].y = pts[2].y = pts[3].y = output.top;
			pts[0].z = pts[3].z = cx;
			pts[1].z = pts[2].z = fDepth;
			pts[2].x = pts[3].x = output.right;

			// back side of the box
			for (i = 4; i < 8; i++)
			{
				// Each bottom corner copies x and z from the top corner four places earlier and
				// sits on output.bottom.
				pts[i].x = pts[i - 4].x;
				pts[i].z = pts[i - 4].z;
				pts[i].y = output.bottom;
			}

			// The first transformed corner seeds every minimum and maximum, so the loop compares
			// only against real corner values.
			this.Transform(ref pts[0]);

			this.maxZ = this.minZ = pts[0].z;
			minX = maxX = pts[0].x;
			minY = maxY = pts[0].y;

			for (i = 1; i < 8; i++)
			{
				this.Transform(ref pts[i]);

				// Because the extremes start at a real corner, a later corner cannot be both a new
				// maximum and a new minimum, so else-if is enough.
				if (pts[i].x > maxX)
					maxX = pts[i].x;
				else if (pts[i].x < minX)
					minX = pts[i].x;

				if (pts[i].y > maxY)
					maxY = pts[i].y;
				else if (pts[i].y < minY)
					minY = pts[i].y;

				if (pts[i].z > this.maxZ)
					this.maxZ = pts[i].z;
				else if (pts[i].z < this.minZ)
					this.minZ = pts[i].z;
			}

			// figure out the optimal resizing ratio
			if (minX != maxX)
				ratioX = output.Width / (double)(maxX - minX);

			if (minY != maxY)
				ratioY = output.Height / (double)(maxY - minY);

			// The ratios are capped at 1, so a box that already fits is not enlarged: for a
			// 400-pixel output a 500-pixel projected span gives ratioX 0.8, while a 300-pixel span
			// gives 1.33 and is capped to 1. A zero span leaves the ratio at 0.
			ratioX = Math.Min(ratioX, 1d);
			ratioY = Math.Min(ratioY, 1d);

			// The extents are scaled the same way ApplyScale scales the points, so the offsets
			// below centre what is actually drawn.
			minX = (int)(ratioX * minX);
			maxX = (int)(ratioX * maxX);
			minY = (int)(ratioY * minY);
			maxY = (int)(ratioY * maxY);

			// move (0, 0, 0) pos to output center
			this.offsetX = (output.left - minX + output.right - maxX) / 2;
			// Each offset centres the scaled span: with left 0, right 400, minX −20 and maxX 380,
			// offsetX = (0 + 20 + 400 − 380) / 2 = 20, moving the span to 0..400.
			this.offsetY = (output.bottom - maxY + output.top - minY) / 2;

			this.scaleX = ratioX;
			this.scaleY = ratioY;
		}

		/// <summary>
		/// Treats (x, y, z) as a direction, without centring, scale or offset, and returns true
		/// when the transformed z is negative. SelectColor uses the magnitude of that z as a
		/// lighting level, and the round shapes and pyramids use the result to pick which end cap
		/// to draw.
		/// </summary>
		public bool IsVisible(int x, int y, int z, out DravoTec.WinForms.Internal.Point3D result)
		{
			if (this.attributes.Rotated)
			{
				result = new DravoTec.WinForms.Internal.Point3D(x, y, z);

				this.attributes.RotatePoint(ref result);
				this.ApplyPerspective(ref result);
			}
			else
			{
				// Unrotated, the depth is z − x/2 − 3y/4 in integer steps; for (0, −50, 0) the y
				// term is −150 / 4 = −37, so z = 37 and the result is false, while (0, 100, 0)
				// gives −75 and true.
				result = new DravoTec.WinForms.Internal.Point3D((int)(x * ObliqueX), (int)(y * ObliqueY), -x / 2 + z - y * 3 / 4);
			}

			return (result.z < 0);
		}

		/// <summary>
		/// Transforms copies of the first three corners, so the caller's array is unchanged and any
		/// further corners are ignored; the result is the cross-product normal of that triangle.
		/// </summary>
		public bool IsPlaneVisible(ref DravoTec.WinForms.Internal.Point3D[] pt3, out DravoTec.WinForms.Internal.Point3D result)
		{
			// performs backface cull on the 3D plane passed
			// return true if the plane is visible

			DravoTec.WinForms.Internal.Point3D[] pts = new DravoTec.WinForms.Internal.Point3D[3];

			int i;

			for (i = 0; i < 3; i++)
			{
				pts[i] = pt3[i];
				this.Transform(ref pts[i]);
			}

			result.x = pts[0].y * (pts[1].z - pts[2].z) + pts[1].y * (pts[2].z - pts[0].z) + pts[2].y * (pts[0].z - pts[1].z);
			result.y = pts[0].z * (pts[1].x - pts[2].x) + pts[1].z * (pts[2].x - pts[0].x) + pts[2].z * (pts[0].x - pts[1].x);
			// result.z is twice the signed area of the projected triangle; for (0, 0), (10, 0),
			// (0, 10) it is 10 × (0 − 10) = −100, so a triangle that turns clockwise on screen,
			// where y grows downward, counts as visible.
			result.z = pts[0].x * (pts[2].y - pts[1].y) + pts[1].x * (pts[0].y - pts[2].y) + pts[2].x * (pts[1].y - pts[0].y);

			return (result.z < 0);
		}

		public void BeginPaint()
		{
		}

		public void EndPaint()
		{
			// Disposes this paint's pens and brushes, so SelectColor must run again before the
			// next shaded drawing.
			this.ReleaseGraphics();
		}

		/// <summary>
		/// Releases the previous set, always builds mainPen, then builds only what the mode needs:
		/// raised-border pens when 3D is off, a single light brush without shadows, fixed light and
		/// shadow brushes, or three direction-lit brushes for rotated dynamic shadows.
		/// </summary>
		public void SelectColor(IGraphicsEx cv, Brush brush, Color color, BorderEffect effect)
		{
			Color shadow, shine;
			Color light, medium, dark, bright;

			this.baseColor = color;

			// Every pen and brush field may be overwritten below, so the old ones are disposed
			// first; this also nulls brushes the new mode does not create, so Plane and Trapezoid
			// never pick up a colour from the previous call.
			this.ReleaseGraphics();

			// main pen
			if (brush != null)
				this.mainPen = PersistenceHelper.CreatePen(brush);
			else
				this.mainPen = new Pen(color);

			if (!attributes.Enabled)
			{	// flat rendering, only raised borders need extra pens
				if (effect == BorderEffect.Raised)
				{
					// Only the light and dark outputs are used, for the two sides of a raised
					// border.
					PersistenceHelper.GetShadeColors(color, out light, out medium, out dark, out bright);
					this.lightPen = new Pen(light);
					this.darkPen = new Pen(dark);
				}

				return;
			}

			if (this.attributes.Shadow == Shadow.None)
			{	// no shadows at all
				// shadowBrush and sideBrush stay null here, so Plane draws with the caller's brush
				// and mainPen while Trapezoid still uses this brush on its sides.
				this.lightBrush = new SolidBrush(color);
				this.lightBorderPen = PersistenceHelper.CreatePen(this.lightBrush);
				return;
			}

			// sideBrush stays null in this branch, so Trapezoid front and back faces fall back to
			// the caller's brush and mainPen.
			if (attributes.Shadow == Shadow.Fixed || !attributes.Rotated)
			{	// shadow colors are fixed
				PersistenceHelper.GetShadowColors(color, out shadow, out shine);

				this.lightBrush = new SolidBrush(shine);
				this.shadowBrush = new SolidBrush(shadow);
			}
			else
			{	// dynamic shadows with rotated rendering
				// Each lit colour scales the channels by a percentage equal to 50 plus the depth
				// magnitude of one direction; a depth of −30 gives 80, turning red 200 into 160.
				int red = color.R, green = color.G, blue = color.B, alpha = color.A;
				DravoTec.WinForms.Internal.Point3D pt3;

				// The +x direction sets the brush used for facing planes and for Trapezoid sides.
				this.IsVisible(50, 0, 0, out pt3);
				pt3.z = Math.Abs(pt3.z) + 50;

				this.lightBrush = new SolidBrush(PersistenceHelper.MakeColor(alpha,
										(red * pt3.z) / 100,
										(green * pt3.z) / 100,
										(blue * pt3.z) / 100));

				// The −y direction sets the shadow brush, used for tops and bottoms and for end
				// caps.
				this.IsVisible(0, -50, 0, out pt3);
				pt3.z = Math.Abs(pt3.z) + 50;

				this.shadowBrush = new SolidBrush(PersistenceHelper.MakeColor(alpha,
										(red * pt3.z) / 100,
										(green * pt3.z) / 100,
										(blue * pt3.z) / 100));

				// The −z direction sets the brush for Trapezoid front and back faces.
				this.IsVisible(0, 0, -50, out pt3);
				pt3.z = Math.Abs(pt3.z) + 50;

				this.sideBrush = new SolidBrush(PersistenceHelper.MakeColor(alpha,
										(red * pt3.z) / 100,
										(green * pt3.z) / 100,
										(blue * pt3.z) / 100));

				this.sidePen = PersistenceHelper.CreatePen(this.sideBrush);
			}

			// Both shaded branches end here, so the light and shadow border pens always match
			// their brushes.
			this.lightBorderPen = PersistenceHelper.CreatePen(this.lightBrush);
			this.shadowPen = PersistenceHelper.CreatePen(this.shadowBrush);
		}

		/// <summary>
		/// Draws one polygon with the brush for the direction its normal faces: light when the z
		/// component is positive, side when it is not and x is negative, shadow otherwise; the
		/// boolean visibility result itself is ignored.
		/// </summary>
		public void Plane(IGraphicsEx cv, DravoTec.WinForms.Internal.Point3D[] pt3, int cPts, Brush brush, Pen border)
		{
			// picks the shading of the plane according to the direction it faces

			Brush brushFinal;
			Pen pntFinal;
			DravoTec.WinForms.Internal.Point3D pt3Transformed;

			// A null shadowBrush means SelectColor set up no shading (3D off, Shadow.None, or no
			// call yet), so the caller's brush is used.
			if (this.shadowBrush != null)
			{
				this.IsPlaneVisible(ref pt3, out pt3Transformed);

				if (pt3Transformed.z > 0)
				{
					// facing
					brushFinal = this.lightBrush;
					pntFinal = this.lightBorderPen;
				}
				else if (pt3Transformed.x < 0)
				{
					brushFinal = this.sideBrush;
					pntFinal = this.sidePen;
				}
				else
				{
					brushFinal = this.shadowBrush;
					pntFinal = this.shadowPen;
				}

				// sideBrush is null outside rotated dynamic shading, so the side case falls back
				// to the caller's brush here.
				if (brushFinal == null)
				{
					brushFinal = brush;
					pntFinal = this.mainPen;
				}
			}
			else
			{
				brushFinal = brush;
				pntFinal = this.mainPen;
			}

			// Face 0 carries no border effect, so border is drawn as a plain outline after the
			// fill.
			this.DrawFace(cv, pt3, cPts, brushFinal, pntFinal, border, 0);
		}

		/// <summary>
		/// Projects and draws the polygon as given, with no culling or shading; a null brush or
		/// border skips that step.
		/// </summary>
		public void Polygon3D(IGraphicsEx cv, DravoTec.WinForms.Internal.Point3D[] pt3, int cPts, Brush brush, Pen border)
		{
			// polygon 3d is not shaded

			Point[] pts = this.ProjectPoints(pt3, cPts);

			if (brush != null)
				cv.FillPolygon(brush, pts);

			if (border != null)
				cv.DrawPolygonBorder(border, pts);
		}

		public void DrawFace(IGraphicsEx cv, DravoTec.WinForms.Internal.Point3D[] pt3, int cPts, Brush brush, Pen pn, Pen pn2, DravoTec.WinForms.Internal.Face eFace)
		{
			Point[] pts;
			Point[] pts2;
			BorderEffect be;

			pts = new Point[cPts];
			// The low 16 bits of eFace hold the BorderEffect; the higher bits are face flags.
			be = (BorderEffect)((int)eFace & 0xFFFF);
			for (int i = 0; i < cPts; i++)
				pts[i] = this.Project(ref pt3[i]);

			if (brush != null)
				cv.FillPolygon(brush, pts);

			// The fill's own pen outlines the polygon only when bit 0 of cv.Smooth is set.
			if (pn != null && ((int)cv.Smooth & 1) != 0)
				cv.DrawPolygonBorder(pn, pts);

			if (be == BorderEffect.Raised)
			{	// raised border only on the first edge
				// The raised effect draws only the first edge, one pixel right and down in the
				// dark pen, and only when that edge's first point is not above its second on
				// screen; cPts must be at least 2.
				if (this.darkPen != null && pts[0].Y >= pts[1].Y)
				{
					pts2 = new Point[2];
					pts2[0] = pts[0];
					pts2[1] = pts[1];

					pts2[0].Offset(1, 1);
					pts2[1].Offset(1, 1);

					cv.DrawPolygonBorder(this.darkPen, pts2);
				}
			}
			else if (pn2 != null)
			{
				// Without a raised effect pn2 outlines the whole polygon.
				cv.DrawPolygonBorder(pn2, pts);
			}
		}

		/// <summary>
		/// Projects both ends on their own and leaves currentPoint untouched, so it can be mixed
		/// with MoveTo3D and LineTo3D chains.
		/// </summary>
		public void DrawLine(IGraphicsEx cv, Pen pn, int x1, int y1, int z1, int x2, int y2, int z2)
		{
			DravoTec.WinForms.Internal.Point3D pt3;
			Point ptSource;
			DravoTec.WinForms.Internal.Point3D pt32;
			Point ptDest;

			pt3.x = x1;
			pt3.y = y1;
			pt3.z = z1;
			ptSource = this.Project(ref pt3);

			pt32.x = x2;
			pt32.y = y2;
			pt32.z = z2;
			ptDest = this.Project(ref pt32);

			cv.DrawLine(pn, ptSource.X, ptSource.Y, ptDest.X, ptDest.Y);
		}

		public void MoveTo3D(IGraphicsEx cv, int x, int y, int z)
		{
			DravoTec.WinForms.Internal.Point3D pt3;

			pt3.x = x;
			pt3.y = y;
			pt3.z = z;
			this.currentPoint = this.Project(ref pt3);
		}

		public void LineTo3D(IGraphicsEx cv, Pen pn, int x, int y, int z)
		{
			DravoTec.WinForms.Internal.Point3D pt3;
			Point ptFrom, ptTo;

			pt3.x = x;
			pt3.y = y;
			pt3.z = z;
			ptTo = this.Project(ref pt3);
			// The start is wherever the last MoveTo3D or LineTo3D left it, so a chain must begin
			// with MoveTo3D.
			ptFrom = this.currentPoint;
			cv.DrawLine(pn, ptFrom.X, ptFrom.Y, ptTo.X, ptTo.Y);
			// Keeping the end point lets consecutive calls draw a connected polyline.
			this.currentPoint = ptTo;
		}

		/// <summary>
		/// Draws a bar as a screen rectangle from the x and y of both corners, ignoring z: fill,
		/// optional flat shadow, then a raised or plain border.
		/// </summary>
		private void DrawFlatBox(IGraphicsEx cv, ref DravoTec.WinForms.Internal.Point3D ms1, ref DravoTec.WinForms.Internal.Point3D ms2,
						Brush brushFace, Pen penBorder, DravoTec.WinForms.Internal.Face eFace, DravoTec.WinForms.Internal.Flag3D eFlags, BorderEffect be)
		{
			int x1, x2, y1, y2, w, h;

			y1 = ms1.y;
			y2 = ms2.y;

			// Corners are sorted so w and h are never negative; for ms1.y = 60 and ms2.y = 20 the
			// box starts at 20 with h = 40.
			if (ms2.y < ms1.y)
				PersistenceHelper.Swap(ref y1, ref y2);

			x1 = ms1.x;
			x2 = ms2.x;

			if (ms2.x < ms1.x)
				PersistenceHelper.Swap(ref x1, ref x2);

			w = x2 - x1;
			h = y2 - y1;

			if (brushFace != null)
				cv.FillRectangle(brushFace, x1, y1, w, h);

			if (be == BorderEffect.Shadow)
				DrawFlatShadow(cv, x1, y1, w, h, (eFlags & DravoTec.WinForms.Internal.Flag3D.Horizontal) != 0);

			// A transparent border pen stops here, after the fill and shadow are already drawn.
			if (penBorder != null && penBorder.Color == Color.Transparent)
				return;

			if (be == BorderEffect.Raised)
			{	// raised border
				// Dark lines run along the top and, with Face.Left, the left side, one pixel
				// inside; light lines run along the right and bottom. For (10, 20)–(50, 60) the
				// dark top line is (11, 21)–(50, 21) and the light bottom line is (10, 60)–(50,
				// 60).
				if (w != 0 && h != 0 && this.darkPen != null && ms1.x != ms2.x)
				{
					if ((eFace & DravoTec.WinForms.Internal.Face.Left) != 0)
						cv.DrawLine(this.darkPen, x1 + 1, y1 + 1, x1 + 1, y2);

					cv.DrawLine(this.darkPen, x1 + 1, y1 + 1, x2, y1 + 1);
				}

				if (w != 0 && h != 0 && this.lightPen != null)
				{
					cv.DrawLine(this.lightPen, x2, y1 + 1, x2, y2);
					cv.DrawLine(this.lightPen, x1, y2, x2, y2);
				}

				return;
			}

			// Shrinks h for horizontal bars or w otherwise by one, since DrawRectangle covers w +
			// 1 columns and h + 1 rows; h = 40 becomes 39.
			if ((eFlags & DravoTec.WinForms.Internal.Flag3D.CubeExactBorder) != 0)
			{	// keep the border inside the box
				if ((eFlags & DravoTec.WinForms.Internal.Flag3D.Horizontal) != 0)
				{
					if (h != 0)
						h--;
				}
				else
				{
					if (w != 0)
						w--;
				}
			}

			if (penBorder == null)
				return;

			// A zero height or width draws a single line instead of an empty rectangle.
			if (h == 0)
				cv.DrawLine(penBorder, x1, y1, x1 + w, y1);
			else if (w == 0)
				cv.DrawLine(penBorder, x1, y1, x1, y1 + h);
			else
				cv.DrawRectangle(penBorder, x1, y1, w, h);
		}

		public void Cuboid(IGraphicsEx cv, DravoTec.WinForms.Internal.Point3D ms1, DravoTec.WinForms.Internal.Point3D ms2, Brush brushFace, Pen penBorder, Brush brushDecoration, DravoTec.WinForms.Internal.Face eFace, DravoTec.WinForms.Internal.Flag3D eFlags)
		{
			// A cuboid is a trapezoid with no slant on either side.
			this.Trapezoid(cv, ms1, ms2, brushFace, penBorder, brushDecoration, eFace, eFlags, 0, 0);
		}

		/// <summary>
		/// Draws a box whose top right corner is moved by ncyDiff2 and bottom left corner by
		/// ncyDiff1, face by face with culling, then draws the edges between faces when side
		/// borders are suppressed. For ms1 (0, 0), ms2 (100, 50), ncyDiff1 0 and ncyDiff2 20 the
		/// front face is (0, 0), (100, 20), (100, 50), (0, 50).
		/// </summary>
		public void Trapezoid(IGraphicsEx cv, DravoTec.WinForms.Internal.Point3D ms1, DravoTec.WinForms.Internal.Point3D ms2, Brush brushFace, Pen penBorder, Brush brushDecoration, DravoTec.WinForms.Internal.Face eFace, DravoTec.WinForms.Internal.Flag3D eFlags, int ncyDiff1, int ncyDiff2)
		{
			DravoTec.WinForms.Internal.Point3D[] plane = new DravoTec.WinForms.Internal.Point3D[4];
			DravoTec.WinForms.Internal.Point3D normal;
			BorderEffect beTmp = (BorderEffect)((int)eFace & 0xFFFF);
			bool fShiftedBorders = false;
			bool fTopDrawn, fBottomDrawn;
			Brush brFace, brSide, brTop;
			Pen penFace, penSide, penTop, penEdge, penLeft, penRight, penDecoration;
			int zFront, zBack, y1Shifted, y2Shifted, tmp, i;
			int xShift, yShift1, yShift2, slope;

			if ((eFlags & DravoTec.WinForms.Internal.Flag3D.Horizontal) != 0)
			{	// horizontal bars exchange the meaning of the side faces
				// Within the mask 0x3C0000 the upper pair of bits moves down two places and the
				// lower pair moves up two places; every other Face bit is kept.
				eFace = (DravoTec.WinForms.Internal.Face)(((int)eFace & ~0x3C0000) | (((int)eFace >> 2) & 0xC0000) | (((int)eFace << 2) & 0x300000));
			}

			// x and z are sorted so ms1 holds the smaller values; y is handled together with the
			// slants below.
			if (ms1.x > ms2.x)
				PersistenceHelper.Swap(ref ms1.x, ref ms2.x);

			if (ms1.z > ms2.z)
				PersistenceHelper.Swap(ref ms1.z, ref ms2.z);

			// If either side would run upward, the y ends swap and the slants are negated and
			// exchanged so the same shape is described from the other end; ms1.y 80 and ms2.y 10
			// with no slant become 10 and 80.
			if (ms1.y > ms2.y + ncyDiff1 || ms1.y + ncyDiff2 > ms2.y)
			{	// upside down
				tmp = ms1.y;
				ms1.y = ms2.y + ncyDiff1;
				ms2.y = tmp + ncyDiff2;
				tmp = ncyDiff1;
				ncyDiff1 = -ncyDiff2;
				ncyDiff2 = -tmp;
			}

			// With 3D off, no slant and no NoSideBorders the bar is just a flat rectangle.
			if (!attributes.Enabled && (ncyDiff1 | ncyDiff2) == 0 && (eFace & DravoTec.WinForms.Internal.Face.NoSideBorders) == 0)
			{
				this.DrawFlatBox(cv, ref ms1, ref ms2, brushFace, penBorder, eFace, eFlags, beTmp);
				return;
			}

			// y2Shifted is the bottom of the left side and y1Shifted the top of the right side.
			y2Shifted = ms2.y + ncyDiff1;
			y1Shifted = ms1.y + ncyDiff2;
			penLeft = penBorder;
			penRight = penBorder;

			// With 3D off the face bits in 0x3E0000 are cleared before the face tests below, and a
			// raised effect gives the left edge the dark pen and the right edge the light pen.
			if (!attributes.Enabled)
			{
				eFace &= (DravoTec.WinForms.Internal.Face)~0x3E0000;

				if (beTmp == BorderEffect.Raised)
				{
					penLeft = this.darkPen;
					penRight = this.lightPen;
				}
			}

			// Default colouring lights sides with lightBrush and tops with shadowBrush; a
			// decoration brush replaces the side brush on horizontal bars and the top brush
			// otherwise.
			fTopDrawn = fBottomDrawn = false;
			brSide = this.lightBrush;
			penSide = this.lightBorderPen;
			brTop = this.shadowBrush;
			penTop = this.shadowPen;

			if (brushDecoration != null)
			{
				// Created for the decoration here and disposed at the end of the method.
				penDecoration = PersistenceHelper.CreatePen(brushDecoration);

				if ((eFlags & DravoTec.WinForms.Internal.Flag3D.Horizontal) != 0)
				{
					brSide = brushDecoration;
					penSide = penDecoration;
				}
				else
				{
					brTop = brushDecoration;
					penTop = penDecoration;
				}
			}
			else
				penDecoration = null;

			// NoSideBorders gives each face a transparent outline; the edges are then drawn
			// explicitly at the end.
			if ((eFace & DravoTec.WinForms.Internal.Face.NoSideBorders) != 0)
				penEdge = Pens.Transparent;
			else
				penEdge = penRight;

			// Edge lines treat ms1.z as the near side until the back face turns out to be the one
			// shown.
			zFront = ms1.z;
			zBack = ms2.z;

			// front and back
			if (ms1.x != ms2.x)
			{
				// Front and back use the dynamic side brush when it exists, otherwise the caller's
				// brush and mainPen.
				if (this.sideBrush != null)
				{
					brFace = this.sideBrush;
					penFace = this.sidePen;
				}
				else
				{
					brFace = brushFace;
					penFace = this.mainPen;
				}

				// The corner order (ms1.x, ms1.y), (ms2.x, y1Shifted), (ms2.x, ms2.y), (ms1.x,
				// y2Shifted) is reused for both faces.
				plane[0].x = plane[3].x = ms1.x;
				plane[1].x = plane[2].x = ms2.x;
				plane[0].y = ms1.y;
				plane[1].y = y1Shifted;
				plane[2].y = ms2.y;
				plane[3].y = y2Shifted;

				if ((eFace & DravoTec.WinForms.Internal.Face.Front) != 0)
				{
					for (i = 0; i < 4; i++)
						plane[i].z = ms1.z;

					this.IsPlaneVisible(ref plane, out normal);

					// A zero or negative normal z draws the front, so an edge-on front is still
					// drawn.
					if (normal.z <= 0)
						this.DrawFace(cv, plane, 4, brFace, penFace, penEdge, eFace);
				}

				if ((eFace & DravoTec.WinForms.Internal.Face.Back) != 0)
				{
					for (i = 0; i < 4; i++)
						plane[i].z = ms2.z;

					this.IsPlaneVisible(ref plane, out normal);

					// The back face keeps the same corner order, so it uses the opposite sign
					// test.
					if (normal.z > 0)
					{
						this.DrawFace(cv, plane, 4, brFace, penFace, penEdge, eFace);
						// The back is shown, so the edge pass treats ms2.z as the near side.
						zFront = ms2.z;
						zBack = ms1.z;
					}
				}
			}

			// top and bottom
			if (attributes.Enabled && ms1.z != ms2.z &&
				(ms1.x != ms2.x || ms1.y != y1Shifted || ms2.y != y2Shifted))
			{
				// Without a shadow or decoration brush, top and bottom use the caller's brush.
				if (brTop != null)
				{
					brFace = brTop;
					penFace = penTop;
				}
				else
				{
					brFace = brushFace;
					penFace = this.mainPen;
				}

				plane[0].x = plane[1].x = ms1.x;
				plane[2].x = plane[3].x = ms2.x;

				if ((eFace & DravoTec.WinForms.Internal.Face.Top) != 0)
				{
					plane[0].z = plane[3].z = ms1.z;
					plane[1].z = plane[2].z = ms2.z;
					plane[0].y = plane[1].y = ms1.y;
					plane[2].y = plane[3].y = y1Shifted;

					// Top and bottom are culled by IsPlaneVisible, and the flags tell the edge
					// pass which back edges to draw.
					if (this.IsPlaneVisible(ref plane, out normal))
					{
						fTopDrawn = true;
						this.DrawFace(cv, plane, 4, brFace, penFace, penEdge, eFace);
					}
				}

				if ((eFace & DravoTec.WinForms.Internal.Face.Bottom) != 0)
				{
					plane[0].z = plane[3].z = ms2.z;
					plane[1].z = plane[2].z = ms1.z;
					plane[0].y = plane[1].y = y2Shifted;
					plane[2].y = plane[3].y = ms2.y;

					if (this.IsPlaneVisible(ref plane, out normal))
					{
						fBottomDrawn = true;
						this.DrawFace(cv, plane, 4, brFace, penFace, penEdge, eFace);
					}
				}
			}

			// right and left
			penEdge = penRight;

			if (attributes.Enabled && ms1.z != ms2.z)
			{
				if (brSide != null)
				{
					brFace = brSide;
					penFace = penSide;
				}
				else
				{
					brFace = brushFace;
					penFace = this.mainPen;
				}

				// Shared depth order for right and left faces: corners 0 and 3 at ms1.z, 1 and 2
				// at ms2.z.
				plane[0].z = plane[3].z = ms1.z;
				plane[1].z = plane[2].z = ms2.z;

				if ((eFace & DravoTec.WinForms.Internal.Face.Right) != 0)
				{
					for (i = 0; i < 4; i++)
						plane[i].x = ms2.x;

					plane[0].y = plane[1].y = y1Shifted;
					plane[2].y = plane[3].y = ms2.y;

					if (this.IsPlaneVisible(ref plane, out normal))
					{
						this.DrawFace(cv, plane, 4, brFace, penFace, penEdge, eFace);
						// Once the right face is drawn the 0x4000000 bit is removed from eFace, so
						// the tests at the end see it cleared.
						eFace &= (DravoTec.WinForms.Internal.Face)~0x4000000;
					}
				}

				if ((eFace & DravoTec.WinForms.Internal.Face.Left) != 0)
				{
					for (i = 0; i < 4; i++)
						plane[i].x = ms1.x;

					plane[0].y = plane[1].y = ms1.y;
					plane[2].y = plane[3].y = y2Shifted;

					this.IsPlaneVisible(ref plane, out normal);

					// The left face has the same corner order as the right, so it uses the
					// opposite sign test.
					if (normal.z > 0)
					{
						this.DrawFace(cv, plane, 4, brFace, penFace, penEdge, eFace);
						// Likewise removes the 0x2000000 bit once the left face is drawn.
						eFace &= (DravoTec.WinForms.Internal.Face)~0x2000000;
					}
				}
			}

			// Flat raised bars take the edge pass with shifted borders, so their sides are drawn
			// with the dark and light pens.
			if (!attributes.Enabled && beTmp == BorderEffect.Raised)
			{
				eFace |= DravoTec.WinForms.Internal.Face.NoSideBorders;
				fShiftedBorders = true;
			}

			if ((eFace & DravoTec.WinForms.Internal.Face.NoSideBorders) != 0)
			{
				// edges between the faces
				if (penRight != null)
				{
					// Top and bottom edges: back edges only when the matching face was drawn,
					// front edges always, each from the right end to the left.
					if (fTopDrawn)
					{
						this.MoveTo3D(cv, ms2.x, y1Shifted, zBack);
						this.LineTo3D(cv, penRight, ms1.x, ms1.y, zBack);
					}

					this.MoveTo3D(cv, ms2.x, y1Shifted, zFront);
					this.LineTo3D(cv, penRight, ms1.x, ms1.y, zFront);

					if (fBottomDrawn)
					{
						this.MoveTo3D(cv, ms2.x, ms2.y, zBack);
						this.LineTo3D(cv, penRight, ms1.x, y2Shifted, zBack);
					}

					this.MoveTo3D(cv, ms2.x, ms2.y, zFront);
					this.LineTo3D(cv, penRight, ms1.x, y2Shifted, zFront);
				}

				if ((eFace & DravoTec.WinForms.Internal.Face.LeftBorder) != 0 && penLeft != null)
				{
					if (fShiftedBorders && ms2.x != ms1.x)
					{	// keep the border inside the slanted edges
						xShift = 1;

						// Integer slope of the top over the width; ms1.y 0, y1Shifted 20 and width
						// 100 give slope 0 and yShift1 −1, while y1Shifted −200 gives slope 2 and
						// yShift1 1.
						slope = (ms1.y - y1Shifted) / (ms2.x - ms1.x);

						if (slope >= 0)
							yShift1 = slope - 1;
						else
							yShift1 = -3 + slope;

						// The bottom slope sets yShift2: negative slopes are halved, positive ones
						// reduced by one, and a flat bottom gives −1.
						slope = (ms2.y - y2Shifted) / (ms2.x - ms1.x);

						if (slope < 0)
							yShift2 = slope / 2;
						else if (slope > 0)
							yShift2 = slope - 1;
						else
							yShift2 = -1;
					}
					else
					{
						xShift = yShift1 = yShift2 = 0;
					}

					// The left border is one LineTo3D chain: from the back bottom when the bottom
					// was drawn, along the front left edge, then to the back top when the top was
					// drawn.
					if (fBottomDrawn)
					{
						this.MoveTo3D(cv, ms1.x, y2Shifted, zBack);
						this.LineTo3D(cv, penLeft, ms1.x, y2Shifted, zFront);
					}
					else
						this.MoveTo3D(cv, ms1.x + xShift, y2Shifted + yShift2, zFront);

					this.LineTo3D(cv, penLeft, ms1.x + xShift, ms1.y - yShift1, zFront);

					if (fTopDrawn)
						this.LineTo3D(cv, penLeft, ms1.x, ms1.y - yShift1, zBack);
				}

				if ((eFace & DravoTec.WinForms.Internal.Face.RightBorder) != 0 && penRight != null)
				{
					// The right border follows the same path on the right side, without shifts.
					if (fBottomDrawn)
					{
						this.MoveTo3D(cv, ms2.x, ms2.y, zBack);
						this.LineTo3D(cv, penRight, ms2.x, ms2.y, zFront);
					}
					else
						this.MoveTo3D(cv, ms2.x, ms2.y, zFront);

					this.LineTo3D(cv, penRight, ms2.x, y1Shifted, zFront);

					if (fTopDrawn)
						this.LineTo3D(cv, penRight, ms2.x, y1Shifted, zBack);
				}
			}

			// Only the pen made for the decoration is disposed; the other pens belong to the
			// caller or to SelectColor.
			if (brushDecoration != null)
				penDecoration.Dispose();
		}

		public void EraseBkgnd(IGraphicsEx cv, Color clrParent)
		{
		}

		// rotates a point a quarter turn around (x, y)
		private static void RotateAround(ref DravoTec.WinForms.Internal.Point3D p, int x, int y)
		{
			int value;

			// A quarter turn: p = (60, 50) around (50, 50) becomes (50 + 0, 50 − (−10)) = (50,
			// 60); z is untouched.
			value = p.x;
			p.x = x + (y - p.y);
			p.y = y - (x - value);
		}

		private static void RotateAround(ref Point p, int x, int y)
		{
			int value;

			// Same mapping as the Point3D overload, for screen points.
			value = p.X;
			p.X = x + (y - p.Y);
			p.Y = y - (x - value);
		}

		/// <summary>
		/// Shrinks x and y by a ratio that falls linearly from 1 at minZ to 1 − Perspective/200 at
		/// maxZ; with Perspective 100, minZ 0, maxZ 200 and z 100 the ratio is 0.75, so x = 40
		/// becomes 30.
		/// </summary>
		internal void ApplyPerspective(ref DravoTec.WinForms.Internal.Point3D p)
		{
			double factor, ratio;

			// A zero perspective or a flat depth range leaves the point alone, which also avoids a
			// division by zero.
			if (this.attributes.Perspective == 0)
				return;

			if (this.maxZ - this.minZ == 0)
				return;

			factor = this.attributes.Perspective / 200d;
			ratio = 1d - (p.z - this.minZ) * factor / (this.maxZ - this.minZ);

			p.x = (int)(p.x * ratio);
			p.y = (int)(p.y * ratio);
		}

		internal void ApplyScale(ref DravoTec.WinForms.Internal.Point3D p)
		{
			// Casting truncates toward zero, so scaled coordinates can lose up to a pixel.
			p.x = (int)(p.x * this.scaleX);
			p.y = (int)(p.y * this.scaleY);
		}

		/// <summary>
		/// Disposes and nulls each pen and brush; the nulls matter because drawing code tests these
		/// fields to choose shading, and they make a second call harmless.
		/// </summary>
		internal void ReleaseGraphics()
		{
			if (this.mainPen != null)
			{
				this.mainPen.Dispose();
				this.mainPen = null;
			}

			if (this.lightBorderPen != null)
			{
				this.lightBorderPen.Dispose();
				this.lightBorderPen = null;
			}

			if (this.shadowPen != null)
			{
				this.shadowPen.Dispose();
				this.shadowPen = null;
			}

			if (this.sidePen != null)
			{
				this.sidePen.Dispose();
				this.sidePen = null;
			}

			if (this.lightPen != null)
			{
				this.lightPen.Dispose();
				this.lightPen = null;
			}

			if (this.darkPen != null)
			{
				this.darkPen.Dispose();
				this.darkPen = null;
			}

			if (this.shadowBrush != null)
			{
				this.shadowBrush.Dispose();
				this.shadowBrush = null;
			}

			if (this.sideBrush != null)
			{
				this.sideBrush.Dispose();
				this.sideBrush = null;
			}

			if (this.lightBrush != null)
			{
				this.lightBrush.Dispose();
				this.lightBrush = null;
			}
		}

		// clips a polygon between the rows [top] and [bottom]
		// returns the number of points written to [result]
		internal static int ClipPolygon(DravoTec.WinForms.Internal.Point3D[] source, DravoTec.WinForms.Internal.Point3D[] result, int top, int bottom, int count)
		{
			// If every y is above top, or every y below bottom, nothing survives and 0 is
			// returned.
			bool allAbove = true, allBelow = true;
			int i, n, prev, next, clipY;

			for (i = 0; i < count; i++)
			{
				if (source[i].y >= top)
					allAbove = false;

				if (source[i].y <= bottom)
					allBelow = false;
			}

			if (allAbove || allBelow)
				return 0;

			n = 0;

			for (i = 0; i < count; i++)
			{
				// Points inside the band are copied as they are.
				if (source[i].y <= bottom && source[i].y >= top)
				{	// inside
					result[n].x = source[i].x;
					result[n].y = source[i].y;
					result[n].z = source[i].z;
					n++;
					continue;
				}

				// An outside point is replaced by up to two points where its incoming and outgoing
				// edges cross the nearer boundary row, so result needs room for twice count
				// points.
				clipY = source[i].y > bottom ? bottom : top;

				prev = i - 1;
				if (prev < 0)
					prev = count - 1;

				next = (i + 1) % count;

				// intersection with the edge coming from the previous point
				if (source[i].y - source[prev].y != 0)
				{
					// Integer interpolation along the previous edge: from (0, 0, 0) to (10, 20, 0)
					// with bottom 10 gives x = 10 × 10 / 20 = 5, so (5, 10, 0); horizontal edges
					// are skipped.
					result[n].x = (clipY - source[prev].y) * (source[i].x - source[prev].x) / (source[i].y - source[prev].y) + source[prev].x;
					result[n].y = clipY;
					result[n].z = (clipY - source[prev].y) * (source[i].z - source[prev].z) / (source[i].y - source[prev].y) + source[prev].z;

					// The crossing is kept only if it lies within the edge's x and z span.
					if (IsBetween(result[n].x, source[prev].x, source[i].x) && IsBetween(result[n].z, source[prev].z, source[i].z))
						n++;
				}

				// intersection with the edge going to the next point
				if (source[i].y - source[next].y != 0)
				{
					result[n].x = (clipY - source[next].y) * (source[i].x - source[next].x) / (source[i].y - source[next].y) + source[next].x;
					result[n].y = clipY;
					result[n].z = (clipY - source[next].y) * (source[i].z - source[next].z) / (source[i].y - source[next].y) + source[next].z;

					if (IsBetween(result[n].x, source[next].x, source[i].x) && IsBetween(result[n].z, source[next].z, source[i].z))
						n++;
				}
			}

			return n;
		}

		private static bool IsBetween(int value, int a, int b)
		{
			// Inclusive test that works whichever bound is larger.
			return (value >= a && value <= b) || (value >= b && value <= a);
		}

		private static void DrawFlatShadow(IGraphicsEx cv, int x, int y, int w, int h, bool fHorizontal)
		{
			// Half-tone hatch of two translucent blacks.
			HatchBrush brush = new HatchBrush(HatchStyle.Percent50, Color.FromArgb(64, 0, 0, 0), Color.FromArgb(128, 0, 0, 0));

			// A 3-pixel strip below horizontal bars or right of vertical ones; for x 10, y 20, w
			// 40, h 30 the vertical strip is 3 by 27 at (50, 23).
			if (fHorizontal)
				cv.FillRectangle(brush, x, y + h, w - 3, 3);
			else
				cv.FillRectangle(brush, x + w, y + 3, 3, h - 3);

			brush.Dispose();
		}

		public void Cylinder(IGraphicsEx cv, DravoTec.WinForms.Internal.Point3D ms1, DravoTec.WinForms.Internal.Point3D ms2, Brush brush, Pen pen, Brush brushDecoration, DravoTec.WinForms.Internal.Face eFace, DravoTec.WinForms.Internal.Flag3D eFlags)
		{
			this.DrawRoundShape(cv, ms1, ms2, brush, pen, brushDecoration, false, eFace, eFlags, 0, 0);
		}

		public void Cone(IGraphicsEx cv, DravoTec.WinForms.Internal.Point3D ms1, DravoTec.WinForms.Internal.Point3D ms2, Brush brush, Pen pen, Brush brushDecoration, DravoTec.WinForms.Internal.Face eFace, DravoTec.WinForms.Internal.Flag3D eFlags, int ncyDiff1, int ncyDiff2)
		{
			this.DrawRoundShape(cv, ms1, ms2, brush, pen, brushDecoration, true, eFace, eFlags, ncyDiff1, ncyDiff2);
		}

		private void DrawRoundShape(IGraphicsEx cv, DravoTec.WinForms.Internal.Point3D ms1, DravoTec.WinForms.Internal.Point3D ms2, Brush brush, Pen pen, Brush brushDecoration, bool fCone, DravoTec.WinForms.Internal.Face eFace, DravoTec.WinForms.Internal.Flag3D eFlags, int ncyDiff1, int ncyDiff2)
		{
			// The corners are computed before the flat test because the flat cone is drawn from
			// them too.
			bool fHorizontal = (eFlags & DravoTec.WinForms.Internal.Flag3D.Horizontal) != 0;
			DravoTec.WinForms.Internal.Point3D[] corners = GetShapeCorners(ref ms1, ref ms2, ncyDiff1, ncyDiff2, fHorizontal, fCone);

			if (!attributes.Enabled)
			{
				this.DrawFlatRoundShape(cv, ref ms1, ref ms2, brush, pen, fHorizontal, fCone, corners);
				return;
			}

			bool fPointed;

			// A cone is pointed when ncyDiff1 is 0, or when ncyDiff1 − ncyDiff2 equals its length;
			// ncyDiff1 60, ncyDiff2 10 and length 50 qualify.
			if (!fCone)
				fPointed = false;
			else if (ncyDiff1 == 0)
				fPointed = true;
			else if (fHorizontal)
				fPointed = ncyDiff1 - ncyDiff2 == ms2.x - ms1.x;
			else
				fPointed = ncyDiff1 - ncyDiff2 == ms2.y - ms1.y;

			// Shading needs the shadow brush from SelectColor and no NoShadows face flag.
			bool fShaded = this.shadowBrush != null && (eFace & DravoTec.WinForms.Internal.Face.NoShadows) == 0;

			GraphicsPath path = new GraphicsPath();
			Rectangle rcCap1, rcCap2;
			Point[] cap1 = this.GetFirstCap(corners, fHorizontal, out rcCap1);
			Point[] cap2 = this.GetSecondCap(corners, fHorizontal, out rcCap2);
			float angle, sweep;
			Point ptFrom, ptTo, ptUnused1, ptUnused2;
			Matrix matrix1, matrix2;

			// Start angle of the visible half of the cap ellipse: fixed values without rotation,
			// otherwise taken from the attributes' angles.
			if (!attributes.Rotated)
				angle = fHorizontal ? 112.5f : -22.5f;
			else if (fHorizontal)
				angle = (float)attributes.CombinedAngle;
			else
				angle = -attributes.AngleY;

			// The angle is corrected for the cap's half-width and half-height, both integer
			// halves.
			angle = (float)GeometryHelper.AdjustAngleForEllipse((double)angle, (double)(rcCap1.Width / 2), (double)(rcCap1.Height / 2), fHorizontal);
			sweep = 180f;

			// For cones the sweep may grow past 180 degrees so the outline meets the tangents from
			// the apex.
			if (fCone)
				this.AdjustCapAngles(ms1, ms2, ncyDiff1, ncyDiff2, cap1, fHorizontal, ref angle, ref sweep);

			// outline of the body
			matrix1 = AddCapArc(path, rcCap1, cap1, angle, sweep, out ptFrom, out ptTo);
			// Stays null when the shape is pointed, so no second cap can be drawn.
			matrix2 = null;

			// The second cap arc runs backward from where the first ended, so the path goes round
			// the body in one direction; a pointed shape adds a zero-length line at the apex
			// instead.
			if (!fPointed)
				matrix2 = AddCapArc(path, rcCap2, cap2, angle + sweep, -sweep, out ptUnused1, out ptUnused2);
			else
				path.AddLine(cap2[0], cap2[0]);

			// Closing the figure joins the far arc's end back to the first arc's start.
			path.CloseFigure();

			// direction of the body gradient
			if (!fHorizontal)
			{
				// ptFrom and ptTo are the bounds corners of the first arc; making their y equal
				// lays the body gradient across the width of vertical shapes.
				ptTo.Y = ptFrom.Y;
			}
			else if (!attributes.Rotated)
			{
				// Unrotated horizontal shapes get a vertical gradient across their height.
				ptTo.X = ptFrom.X;
			}
			else
			{
				// For rotated horizontal shapes the gradient is laid perpendicular to the
				// projected axis.
				DravoTec.WinForms.Internal.Point3D pt3From = new DravoTec.WinForms.Internal.Point3D(ms1.x, ms1.y, ms1.z);
				DravoTec.WinForms.Internal.Point3D pt3To = new DravoTec.WinForms.Internal.Point3D(ms2.x, ms1.y, ms1.z);
				Point ptAxisFrom = this.Project(ref pt3From);
				Point ptAxisTo = this.Project(ref pt3To);
				double length;

				// angle is reused here in radians, measured with y flipped so it grows
				// counterclockwise on screen.
				angle = (float)Math.Atan2((double)(-(ptAxisTo.Y - ptAxisFrom.Y)), (double)(ptAxisTo.X - ptAxisFrom.X));
				length = Math.Sqrt((double)((ptTo.Y - ptFrom.Y) * (ptTo.Y - ptFrom.Y) + (ptTo.X - ptFrom.X) * (ptTo.X - ptFrom.X)));
				// ptFrom is placed the bounds' diagonal length from ptTo along (−sin a, −cos a),
				// which is perpendicular to the axis direction (cos a, −sin a).
				ptFrom.X = (int)(ptTo.X + length * Math.Sin((double)(-angle)));
				ptFrom.Y = (int)(ptTo.Y - length * Math.Cos((double)(-angle)));
			}

			// The body is filled only when one of the Front, Back, Right or Left flags is set; the
			// caps are handled separately.
			if ((eFace & (DravoTec.WinForms.Internal.Face.Front | DravoTec.WinForms.Internal.Face.Back | DravoTec.WinForms.Internal.Face.Right | DravoTec.WinForms.Internal.Face.Left)) != 0)
			{
				Brush brushSide = this.CreateSideBrush(ptFrom, ptTo, brush);

				cv.FillPath(brushSide, path);

				if (pen != null)
					cv.DrawPath(pen, path);

				// CreateSideBrush can return the caller's brush, which must not be disposed here.
				if (brushSide != brush)
					brushSide.Dispose();
			}

			path.Dispose();

			// end caps
			bool fReversed = fHorizontal ? ms1.x > ms2.x : ms1.y > ms2.y;
			// The axis direction is tested toward the far end; reversed shapes flip its sign.
			bool fVisible;
			DravoTec.WinForms.Internal.Point3D ptCheck;

			if (fHorizontal)
				fVisible = this.IsVisible(fReversed ? -100 : 100, 0, 0, out ptCheck);
			else
				fVisible = this.IsVisible(0, fReversed ? -100 : 100, 0, out ptCheck);

			// The two cap bits swap with fReversed, matching the sign change of the axis test.
			DravoTec.WinForms.Internal.Face faceCap2 = (DravoTec.WinForms.Internal.Face)(fReversed ? 0x200000 : 0x100000);
			DravoTec.WinForms.Internal.Face faceCap1 = (DravoTec.WinForms.Internal.Face)(fReversed ? 0x100000 : 0x200000);

			// A zero depth means the axis lies edge-on, and neither cap is drawn.
			if (ptCheck.z != 0)
			{
				Brush brushCap;

				// Caps use the caller's brush when unshaded, else the decoration brush, else the
				// shadow brush.
				if (!fShaded)
					brushCap = brush;
				else if (brushDecoration != null)
					brushCap = brushDecoration;
				else
					brushCap = this.shadowBrush;

				// At most one cap is drawn: the second when the axis test is true, else the first;
				// pointed shapes have no second cap.
				if (fVisible)
				{
					if ((eFace & faceCap2) != 0 && !fPointed)
						DrawCap(cv, matrix2, brushCap, pen, rcCap2);
				}
				else if ((eFace & faceCap1) != 0)
				{
					DrawCap(cv, matrix1, brushCap, pen, rcCap1);
				}
			}

			// The matrices from AddCapArc belong to this method and are disposed here.
			if (matrix1 != null)
				matrix1.Dispose();

			if (matrix2 != null)
				matrix2.Dispose();
		}

		/// <summary>
		/// Returns four corners of the shape's outline box: without a cone they are the box
		/// corners, with z alternating between near and far, and cones move one or both ends inward
		/// by MulDiv-based insets. For a vertical cylinder from (0, 0, 0) to (40, 100, 20) they are
		/// (0, 0, 0), (40, 0, 20), (40, 100, 0), (0, 100, 20).
		/// </summary>
		private static DravoTec.WinForms.Internal.Point3D[] GetShapeCorners(ref DravoTec.WinForms.Internal.Point3D p1, ref DravoTec.WinForms.Internal.Point3D p2, int ncyDiff1, int ncyDiff2, bool fHorizontal, bool fCone)
		{
			DravoTec.WinForms.Internal.Point3D[] pts;
			int insetEnd = 0, insetStart = 0, insetEndZ = 0, insetStartZ = 0;

			if (fCone)
			{
				int radius = fHorizontal ? (p2.y - p1.y) / 2 : (p2.x - p1.x) / 2;
				int radiusZ = (p2.z - p1.z) / 2;

				// A pointed cone insets one end by the full radius, the p1.y end for vertical
				// shapes and the p2.x end for horizontal ones; vertically from (0, 0, 0) to (40,
				// 100, 20), corners 0 and 1 both become (20, 0, 10).
				if (ncyDiff1 == 0)
				{	// cone ending in a single point
					insetEndZ = radiusZ;
					insetEnd = radius;
				}
				else
				{	// truncated cone
					// For a truncated cone both ends are inset in proportion to their distance
					// along the slant, using ncyDiff2 for the start and ncyDiff2 plus the length
					// for the end.
					int length = fHorizontal ? p2.x - p1.x : p2.y - p1.y;

					insetEndZ = PersistenceHelper.MulDiv(ncyDiff2 + length, radiusZ, ncyDiff1);
					insetStartZ = PersistenceHelper.MulDiv(ncyDiff2, radiusZ, ncyDiff1);
					insetEnd = PersistenceHelper.MulDiv(ncyDiff2 + length, radius, ncyDiff1);
					insetStart = PersistenceHelper.MulDiv(ncyDiff2, radius, ncyDiff1);
				}
			}

			pts = new DravoTec.WinForms.Internal.Point3D[4];

			if (fHorizontal)
			{
				pts[0] = new DravoTec.WinForms.Internal.Point3D(p1.x, p1.y + insetStart, p1.z + insetStartZ);
				pts[1] = new DravoTec.WinForms.Internal.Point3D(p2.x, p1.y + insetEnd, p2.z - insetEndZ);
				pts[2] = new DravoTec.WinForms.Internal.Point3D(p2.x, p2.y - insetEnd, p1.z + insetEndZ);
				pts[3] = new DravoTec.WinForms.Internal.Point3D(p1.x, p2.y - insetStart, p2.z - insetStartZ);
			}
			else
			{
				pts[0] = new DravoTec.WinForms.Internal.Point3D(p1.x + insetEnd, p1.y, p1.z + insetEndZ);
				pts[1] = new DravoTec.WinForms.Internal.Point3D(p2.x - insetEnd, p1.y, p2.z - insetEndZ);
				pts[2] = new DravoTec.WinForms.Internal.Point3D(p2.x - insetStart, p2.y, p1.z + insetStartZ);
				pts[3] = new DravoTec.WinForms.Internal.Point3D(p1.x + insetStart, p2.y, p2.z - insetStartZ);
			}

			return pts;
		}

		/// <summary>
		/// Draws a round shape with 3D off as a 2D figure, the cone as the corner polygon and the
		/// cylinder as a rectangle, with the side gradient running across the shape.
		/// </summary>
		private void DrawFlatRoundShape(IGraphicsEx cv, ref DravoTec.WinForms.Internal.Point3D p1, ref DravoTec.WinForms.Internal.Point3D p2,
								  Brush brush, Pen penBorder, bool fHorizontal, bool fCone, DravoTec.WinForms.Internal.Point3D[] pts)
		{
			Point pt1, pt2;
			Brush brushTemp;
			Rectangle rc;

			// The gradient runs down the height for horizontal shapes and across the width for
			// vertical ones.
			if (fHorizontal)
			{
				pt1 = new Point(p1.x, p1.y);
				pt2 = new Point(p1.x, p2.y);
			}
			else
			{
				pt1 = new Point(p1.x, p1.y);
				pt2 = new Point(p2.x, p1.y);
			}

			brushTemp = this.CreateSideBrush(pt1, pt2, brush);

			if (fCone)
			{
				// With 3D off Project passes x and y through, so the corners draw as a plain 2D
				// polygon.
				this.Polygon3D(cv, pts, pts.Length, brushTemp, penBorder);
			}
			else
			{
				rc = new Rectangle(Math.Min(p1.x, p2.x), Math.Min(p1.y, p2.y), Math.Abs(p2.x - p1.x), Math.Abs(p2.y - p1.y));
				cv.FillRectangle(brushTemp, rc);

				if (penBorder != null)
					cv.DrawRectangle(penBorder, rc);
			}

			// Only a gradient made here is disposed.
			if (brushTemp != brush)
				brushTemp.Dispose();
		}

		/// <summary>
		/// Returns three projected points of the first cap, a corner and its neighbours along the
		/// cap's two axes, and the cap's rectangle in its own plane (z by y for horizontal shapes,
		/// x by z for vertical ones); AddCapArc maps that rectangle onto these points.
		/// </summary>
		public Point[] GetFirstCap(DravoTec.WinForms.Internal.Point3D[] corners, bool fHorizontal, out Rectangle rc)
		{
			DravoTec.WinForms.Internal.Point3D[] pts = new DravoTec.WinForms.Internal.Point3D[3];

			if (fHorizontal)
			{
				pts[0] = new DravoTec.WinForms.Internal.Point3D(corners[0].x, corners[0].y, corners[0].z);
				pts[1] = new DravoTec.WinForms.Internal.Point3D(corners[0].x, corners[0].y, corners[3].z);
				pts[2] = new DravoTec.WinForms.Internal.Point3D(corners[0].x, corners[3].y, corners[0].z);
				rc = new Rectangle(corners[0].z, corners[0].y, corners[3].z - corners[0].z, corners[3].y - corners[0].y);
			}
			else
			{
				// For vertical shapes the first cap lies at corners[2].y, the p2 end.
				pts[0] = new DravoTec.WinForms.Internal.Point3D(corners[3].x, corners[2].y, corners[3].z);
				pts[1] = new DravoTec.WinForms.Internal.Point3D(corners[2].x, corners[2].y, corners[3].z);
				pts[2] = new DravoTec.WinForms.Internal.Point3D(corners[3].x, corners[2].y, corners[2].z);
				rc = new Rectangle(corners[3].x, corners[2].z, corners[2].x - corners[3].x, corners[3].z - corners[2].z);
			}

			return this.ProjectPoints(pts, 3);
		}

		public Point[] GetSecondCap(DravoTec.WinForms.Internal.Point3D[] corners, bool fHorizontal, out Rectangle rc)
		{
			DravoTec.WinForms.Internal.Point3D[] pts = new DravoTec.WinForms.Internal.Point3D[3];

			if (fHorizontal)
			{
				// For horizontal shapes the second cap lies at the corners[1].x end.
				pts[0] = new DravoTec.WinForms.Internal.Point3D(corners[1].x, corners[1].y, corners[2].z);
				pts[1] = new DravoTec.WinForms.Internal.Point3D(corners[1].x, corners[1].y, corners[1].z);
				pts[2] = new DravoTec.WinForms.Internal.Point3D(corners[1].x, corners[2].y, corners[2].z);
				rc = new Rectangle(corners[2].z, corners[1].y, corners[1].z - corners[2].z, corners[2].y - corners[1].y);
			}
			else
			{
				pts[0] = new DravoTec.WinForms.Internal.Point3D(corners[0].x, corners[0].y, corners[1].z);
				pts[1] = new DravoTec.WinForms.Internal.Point3D(corners[1].x, corners[0].y, corners[1].z);
				pts[2] = new DravoTec.WinForms.Internal.Point3D(corners[0].x, corners[0].y, corners[0].z);
				// The vertical second-cap rectangle adds one pixel to each side and takes the
				// absolute depth.
				rc = new Rectangle(corners[0].x, corners[0].z, corners[1].x - corners[0].x + 1, Math.Abs(corners[1].z - corners[0].z) + 1);
			}

			return this.ProjectPoints(pts, 3);
		}

		// widens the arc of a cone base so the outline touches the tangents from the apex
		private void AdjustCapAngles(DravoTec.WinForms.Internal.Point3D p1, DravoTec.WinForms.Internal.Point3D p2, int ncyDiff1, int ncyDiff2, Point[] cap, bool fHorizontal, ref float angle, ref float sweep)
		{
			double radiusX, radiusY, capCenterX, capCenterY, dx, dy;
			double tangentA, tangentB, tangentAngle;
			bool fInside;
			DravoTec.WinForms.Internal.Point3D apex;
			Point ptApex;

			// Only rotated views adjust the arc; unrotated cones keep the sweep they were given.
			if (!attributes.Rotated)
				return;

			// A cap with no height or width leaves the angles unchanged.
			if (cap[2].Y == cap[0].Y)
				return;

			radiusX = Math.Abs(cap[1].X - cap[0].X) / 2;
			radiusY = Math.Abs(cap[0].Y - cap[2].Y) / 2;

			if (radiusX == 0d || radiusY == 0d)
				return;

			// Cap centre from the projected cap points.
			capCenterX = (cap[0].X + cap[1].X) / 2;
			capCenterY = (cap[0].Y + cap[2].Y) / 2;

			if (fHorizontal)
			{
				// The apex is the far end for a pointed cone, else at p1.x + ncyDiff1 − ncyDiff2,
				// on the axis at mid y and mid z.
				apex = new DravoTec.WinForms.Internal.Point3D(ncyDiff1 != 0 ? p1.x + ncyDiff1 - ncyDiff2 : p2.x, (p1.y + p2.y) / 2, (p1.z + p2.z) / 2);
				ptApex = this.Project(ref apex);
				dx = ptApex.X - capCenterX;
				dy = capCenterY - ptApex.Y;
				// True when the apex lies within the cap's x radius: radiusX 20 and dx 10 give 400
				// / 100 = 4; dx 0 divides to infinity and counts as inside.
				fInside = radiusX * radiusX / (dx * dx) >= 1d;
			}
			else
			{
				apex = new DravoTec.WinForms.Internal.Point3D((p1.x + p2.x) / 2, ncyDiff1 != 0 ? p2.y - ncyDiff1 + ncyDiff2 : p1.y, (p1.z + p2.z) / 2);
				ptApex = this.Project(ref apex);
				dx = ptApex.X - capCenterY;
				dy = capCenterY - ptApex.Y;
				fInside = radiusY * radiusY / (dy * dy) >= 1d;
			}

			if (fInside)
			{	// apex inside the base: the whole ellipse is visible
				// A full 360-degree sweep makes the whole ellipse part of the outline.
				angle = 0f;
				sweep = 360f;
				return;
			}

			if (fHorizontal)
			{
				tangentB = radiusY * Math.Sqrt((dx * dx - radiusX * radiusX) / (dx * dx));
				tangentA = radiusX * radiusX / dx;
				tangentA *= radiusX / radiusY;
			}
			else
			{
				tangentB = radiusX * Math.Sqrt((dy * dy - radiusY * radiusY) / (dy * dy));
				tangentA = radiusY * radiusY / dy;
				tangentB *= radiusY / radiusX;
			}

			// The tangent angle is corrected for the ellipse shape like the start angle.
			tangentAngle = GeometryHelper.ToDegrees(Math.Atan2(tangentA, tangentB));
			tangentAngle = GeometryHelper.AdjustAngleForEllipse(tangentAngle, radiusX, radiusY, fHorizontal);

			// Views turned past 90 degrees around x mirror the tangent.
			if (attributes.AngleX > 90)
				tangentAngle = -tangentAngle;

			// The arc grows equally at both ends: a tangent of 15 degrees turns angle −22.5 and
			// sweep 180 into −37.5 and 210.
			angle -= (float)tangentAngle;
			sweep += (float)(tangentAngle * 2d);
		}

		/// <summary>
		/// Adds one end of the body outline to path and returns the bounds corners of the whole
		/// path so far; the returned matrix, or null, is owned by the caller.
		/// </summary>
		private static Matrix AddCapArc(GraphicsPath path, Rectangle rc, Point[] pts, float startAngle, float sweepAngle, out Point ptMin, out Point ptMax)
		{
			Matrix matrix = null;
			GraphicsPath arc;
			RectangleF bounds;

			// For a cap more than 2 pixels each way, an arc in rc is mapped by Matrix(rc, pts),
			// which sends rc's top-left, top-right and bottom-left corners to the three projected
			// points, and is joined to the current figure.
			if (rc.Width > 2 && rc.Height > 2)
			{	// ellipse mapped onto the projected cap
				arc = new GraphicsPath();
				arc.AddArc(rc, startAngle, sweepAngle);
				matrix = new Matrix(rc, pts);
				arc.Transform(matrix);
				path.AddPath(arc, true);
				arc.Dispose();
			}
			else if (startAngle > 0f)
			{
				// A thin cap becomes a straight line whose direction follows the sign of
				// startAngle.
				path.AddLine(pts[0].X, pts[0].Y, pts[1].X, pts[1].Y);
			}
			else
			{
				path.AddLine(pts[1].X, pts[1].Y, pts[0].X, pts[0].Y);
			}

			// The bounds cover every figure in path, not only this arc.
			bounds = path.GetBounds();
			ptMin = new Point((int)bounds.X, (int)bounds.Y);
			ptMax = new Point((int)bounds.Right, (int)bounds.Bottom);
			return matrix;
		}

		/// <summary>
		/// Returns a gradient from pt1 to pt2, or the caller's brush when shadows are off or the
		/// points are within 2 pixels; callers dispose only a brush that differs from theirs.
		/// </summary>
		private Brush CreateSideBrush(Point pt1, Point pt2, Brush brush)
		{
			Color light, medium, dark, bright;
			LinearGradientBrush gradient;

			if (attributes.Shadow == Shadow.None)
				return brush;

			if (GeometryHelper.Distance(pt1, pt2) <= 2d)
				return brush;

			PersistenceHelper.GetShadeColors(this.baseColor, out light, out medium, out dark, out bright);

			if (this.sideBlend == null)
			{
				// Factors 0, 1, 0 at positions 0, 0.5, 1 put the medium shade at both ends and
				// baseColor in the middle.
				this.sideBlend = new Blend(3);
				this.sideBlend.Factors[0] = 0f;
				this.sideBlend.Factors[1] = 1f;
				this.sideBlend.Factors[2] = 0f;
				this.sideBlend.Positions[0] = 0f;
				this.sideBlend.Positions[1] = 0.5f;
				this.sideBlend.Positions[2] = 1f;
			}

			gradient = new LinearGradientBrush(pt1, pt2, medium, this.baseColor);
			gradient.Blend = this.sideBlend;
			return gradient;
		}

		/// <summary>
		/// Fills and outlines rc under matrix so the ellipse lands on the projected cap, then
		/// restores the previous transform.
		/// </summary>
		private static void DrawCap(IGraphicsEx cv, Matrix matrix, Brush brush, Pen pen, Rectangle rc)
		{
			Matrix oldTransform;

			// A null matrix means AddCapArc drew a line instead, so there is no cap ellipse.
			if (matrix == null)
				return;

			oldTransform = cv.Transform;

			try
			{
				cv.Transform = matrix;
			}
			catch
			{
				// If the transform cannot be set, the cap is skipped and the surface keeps its old
				// transform.
				return;
			}

			if (brush != null)
				cv.FillEllipse(brush, rc.X, rc.Y, rc.Width, rc.Height);

			if (pen != null)
				cv.DrawEllipse(pen, rc.X, rc.Y, rc.Width, rc.Height);

			cv.Transform = oldTransform;
		}

		/// <summary>
		/// Builds a regular pyramid or frustum from rings of nSides points, drawing culled side
		/// faces in a shade that darkens with distance from the starting side, then a flat outline
		/// when 3D is off or one end cap when it is on.
		/// </summary>
		public void Pyramid(IGraphicsEx cv, DravoTec.WinForms.Internal.Point3D ms1, DravoTec.WinForms.Internal.Point3D ms2, Brush brush, Pen pen, Brush brushDecoration, DravoTec.WinForms.Internal.Face eFace, DravoTec.WinForms.Internal.Flag3D eFlags, int ncyDiff1, int ncyDiff2, int nSides)
		{
			BorderEffect effect = (BorderEffect)((int)eFace & 0xFFFF);
			// Copies of the unrotated corners for the flat box outline.
			DravoTec.WinForms.Internal.Point3D ms1Orig = ms1;
			DravoTec.WinForms.Internal.Point3D ms2Orig = ms2;
			DravoTec.WinForms.Internal.Point3D normal;
			Pen penInternal;
			int i;

			// Internal edges use the caller's pen only with InternalBorder.
			if ((eFlags & DravoTec.WinForms.Internal.Flag3D.InternalBorder) != 0)
				penInternal = pen;
			else
				penInternal = null;

			// MaxRoundPoints entries, the most BuildCircle will fill.
			DravoTec.WinForms.Internal.Point3D[] ringBuffer1 = new DravoTec.WinForms.Internal.Point3D[MaxRoundPoints];
			DravoTec.WinForms.Internal.Point3D[] ringBuffer2 = new DravoTec.WinForms.Internal.Point3D[MaxRoundPoints];
			DravoTec.WinForms.Internal.Point3D[] plane = new DravoTec.WinForms.Internal.Point3D[4];
			int cx = (ms1.x + ms2.x) / 2;
			int cy = (ms1.y + ms2.y) / 2;
			int cz = (ms1.z + ms2.z) / 2;
			bool fHorizontal = (eFlags & DravoTec.WinForms.Internal.Flag3D.Horizontal) != 0;
			// An odd sum of x means the centre was truncated.
			bool fOddWidth = ((ms1.x + ms2.x) & 1) != 0;

			if (fHorizontal)
			{	// horizontal pyramids are built vertically and rotated
				// The quarter turn swaps the extents: around (50, 50), (0, 40) becomes (60, 0) and
				// (100, 60) becomes (40, 100), so a 100 by 20 box becomes 20 by 100 after the x
				// swap below.
				RotateAround(ref ms1, cx, cy);
				RotateAround(ref ms2, cx, cy);

				if (ms1.x > ms2.x)
					PersistenceHelper.Swap(ref ms1.x, ref ms2.x);

				if (fOddWidth)
					ms2.y = ms2.y - 1;
			}

			// Reversed pyramids point downward, which flips the side winding and the cap bits.
			bool fReversed = ms1.y > ms2.y;
			int height = ms2.y - ms1.y;
			int width = ms2.x - ms1.x;
			int depth = ms2.z - ms1.z;
			int halfX = width / 2;
			int halfZ = depth / 2;
			bool fPointed = true;
			DravoTec.WinForms.Internal.Point3D[] ringBase = ringBuffer1;
			DravoTec.WinForms.Internal.Point3D[] ringTop = ringBuffer2;
			int nPoints;
			double step;

			if (ncyDiff1 != 0)
			{	// truncated pyramid
				// The base ring at ms2.y is narrowed by the slant at the start, and the top ring
				// at ms1.y by the slant plus the height, unless the pyramid comes to a point.
				int insetX = PersistenceHelper.MulDiv(ncyDiff2, halfX, ncyDiff1);
				int insetZ = PersistenceHelper.MulDiv(ncyDiff2, halfZ, ncyDiff1);

				nPoints = BuildCircle(nSides, cx, ms2.y, cz, halfX - insetX, halfZ - insetZ, ringBase, out step, -1);

				insetX = PersistenceHelper.MulDiv(ncyDiff2 + height, halfX, ncyDiff1);
				insetZ = PersistenceHelper.MulDiv(ncyDiff2 + height, halfZ, ncyDiff1);

				if (fHorizontal)
					fPointed = ncyDiff1 - ncyDiff2 == ms2.x - ms1.x;
				else
					fPointed = ncyDiff1 - ncyDiff2 == ms2.y - ms1.y;

				if (!fPointed)
					BuildCircle(nSides, cx, ms1.y, cz, halfX - insetX, halfZ - insetZ, ringTop, out step, -1);
			}
			else
			{
				// A full pyramid has one base ring with its right-most points moved onto ms2.x;
				// the top ring is the same ring lifted to ms1.y.
				nPoints = BuildCircle(nSides, cx, ms2.y, cz, halfX, halfZ, ringBase, out step, ms2.x);

				for (i = 0; i < nPoints; i++)
					ringTop[i] = ringBase[i];

				for (i = 0; i < nPoints; i++)
					ringTop[i].y = ms1.y;
			}

			// Sides are walked from the middle of the ring; rotated views shift the start by
			// AngleY in whole steps, so four sides and AngleY 90 move it from 1 to 2.
			int nStart = (nPoints - 1) / 2;

			if (attributes.Rotated)
			{
				nStart += (int)Math.Floor(GeometryHelper.ToRadians(attributes.AngleY) / step + 0.5);
				nStart %= nPoints;
			}

			// Shading needs 3D on, a shadow mode and no NoShadow flag.
			bool fShaded = attributes.Enabled && attributes.Shadow != Shadow.None && (eFlags & DravoTec.WinForms.Internal.Flag3D.NoShadow) == 0;
			Color clr = this.baseColor;
			int red, green, blue, alpha, divisor;

			if (fShaded)
			{
				red = clr.R;
				green = clr.G;
				blue = clr.B;
				alpha = clr.A;
				// The divisor sets how fast sides darken: 3 × nPoints for pointed or truncated
				// shapes, 2 × nPoints otherwise.
				divisor = nPoints * (fPointed || ncyDiff1 != 0 ? 3 : 2);
			}
			else
			{
				// Unshaded values only feed the raised-border colour further down.
				blue = green = red = 0;
				alpha = 255;
				divisor = 1;
			}

			int nHalf = nPoints / 2;
			int nPlanePoints = fPointed ? 3 : 4;
			Point[] outline = null;

			if (!attributes.Enabled && (ncyDiff1 != 0 || fPointed))
			{	// flat outline
				// With four sides, ring entries 1 and 3 are the left-most and right-most base
				// points, since point i sits at angle i × step from +z; the outline runs base
				// left, base right, then the apex, or top right and top left.
				outline = new Point[nPlanePoints];
				outline[0].X = ringBase[1].x;
				outline[0].Y = ms2.y;
				outline[1].X = ringBase[3].x;
				outline[1].Y = ms2.y;
				outline[2].Y = ms1.y;

				if (fPointed)
				{
					outline[2].X = (ms1.x + ms2.x) / 2;
				}
				else
				{
					outline[2].X = ringTop[3].x;
					outline[3].X = ringTop[1].x;
					outline[3].Y = ms1.y;
				}

				if (fHorizontal)
				{
					for (i = 0; i < nPlanePoints; i++)
						RotateAround(ref outline[i], cx, cy);
				}
			}

			// sides
			if (ms2.y != ms1.y)
			{
				// When reversed, current and next swap to reverse each face's winding; current
				// then already holds the next index, so it is not advanced again.
				int current = nStart, next;
				Brush brushSide;
				Pen penSide, penPlane;

				for (int side = 0; side < nPoints; side++)
				{
					next = (current + 1) % nPoints;

					if (fReversed)
						PersistenceHelper.Swap(ref current, ref next);

					// BuildSidePlane fills three corners when pointed, four otherwise.
					BuildSidePlane(fPointed, plane, ref ms1, ref ms2, ringBase, ringTop, current, next);

					if (fHorizontal)
					{
						for (i = 0; i < nPlanePoints; i++)
							RotateAround(ref plane[i], cx, cy);
					}

					if (this.IsPlaneVisible(ref plane, out normal))
					{
						if (fShaded)
						{
							// The colour depends on the loop count, not the ring index, so the
							// starting side is the brightest.
							clr = GetShadedColor(side, alpha, red, green, blue, nPoints, nHalf, divisor);
							brushSide = new SolidBrush(clr);
							penSide = new Pen(clr);
							this.DrawFace(cv, plane, nPlanePoints, brushSide, penSide, penInternal, 0);
							penSide.Dispose();
							brushSide.Dispose();
						}
						else
						{
							// Unshaded faces borrow the internal pen or a temporary pen made from
							// brush, disposed after use.
							penPlane = penInternal != null ? penInternal : new Pen(brush);
							this.Polygon3D(cv, plane, nPlanePoints, brush, penPlane);

							if (penInternal == null)
								penPlane.Dispose();
						}
					}

					if (!fReversed)
						current = next;
				}
			}

			// The flat outline needs 3D off, no InternalBorder, and a border effect or a
			// non-transparent pen.
			if (!attributes.Enabled && (eFlags & DravoTec.WinForms.Internal.Flag3D.InternalBorder) == 0 &&
				(effect != 0 || pen.Color != Color.Transparent))
			{
				if (outline == null)
				{
					// Without a slanted outline the original box corners are outlined like a flat
					// bar.
					this.DrawFlatBox(cv, ref ms1Orig, ref ms2Orig, null, pen, eFace, eFlags, effect);
				}
				else
				{
					Pen penShade;

					if (effect == BorderEffect.Raised)
					{
						// The raised pen takes the shade a quarter of the way around the ring.
						clr = GetShadedColor(nPoints / 4, alpha, red, green, blue, nPoints, nHalf, divisor);
						penShade = PersistenceHelper.CreateBorderPen(pen, clr, effect);
					}
					else
						penShade = pen;

					// The left edge uses the plain pen, and the top edge is drawn only with
					// Face.Top and a flat top.
					cv.DrawLine(pen, outline[0].X, outline[0].Y, outline[nPlanePoints - 1].X, outline[nPlanePoints - 1].Y);

					if ((eFace & DravoTec.WinForms.Internal.Face.Top) != 0 && !fPointed)
						cv.DrawLine(pen, outline[2].X, outline[2].Y, outline[3].X, outline[3].Y);

					// The right edge and, with Face.Bottom, the base use the raised shade pen.
					cv.DrawLine(penShade, outline[1].X, outline[1].Y, outline[2].X, outline[2].Y);

					if ((eFace & DravoTec.WinForms.Internal.Face.Bottom) != 0)
						cv.DrawLine(penShade, outline[0].X, outline[0].Y, outline[1].X, outline[1].Y);

					if (effect == BorderEffect.Raised)
						penShade.Dispose();
				}
			}

			// With 3D off no caps are drawn.
			if (!attributes.Enabled)
				return;

			// caps
			Brush brushCap;

			if (!fShaded)
				brushCap = brush;
			else if (brushDecoration != null)
				brushCap = brushDecoration;
			else
				brushCap = this.shadowBrush;

			// The top and base cap bits swap for reversed pyramids.
			DravoTec.WinForms.Internal.Face faceTop = (DravoTec.WinForms.Internal.Face)(fReversed ? 0x200000 : 0x100000);
			DravoTec.WinForms.Internal.Face faceBase = (DravoTec.WinForms.Internal.Face)(fReversed ? 0x100000 : 0x200000);
			bool fTopVisible;
			DravoTec.WinForms.Internal.Point3D[] ring;

			if (fHorizontal)
			{
				// For horizontal pyramids only the ring about to be drawn is turned, in place.
				fTopVisible = this.IsVisible(fReversed ? -100 : 100, 0, 0, out normal);
				ring = fTopVisible ? ringTop : ringBase;

				for (i = 0; i < nPoints; i++)
					RotateAround(ref ring[i], cx, cy);
			}
			else
				fTopVisible = this.IsVisible(0, fReversed ? -100 : 100, 0, out normal);

			if (fTopVisible)
			{
				// A pointed pyramid has no top cap.
				if ((eFace & faceTop) != 0 && !fPointed)
					this.Polygon3D(cv, ringTop, nPoints, brushCap, penInternal);
			}
			else if ((eFace & faceBase) != 0)
			{
				this.Polygon3D(cv, ringBase, nPoints, brushCap, penInternal);
			}
		}

		// builds a ring of points around (cx, y, cz), returns the number of points
		private static int BuildCircle(int nSides, int cx, int y, int cz, int radiusX, int radiusZ, DravoTec.WinForms.Internal.Point3D[] pts, out double step, int maxX)
		{
			double sine, cosine, xFactor, zFactor, tmp;
			int i, rightX, rightIndex;

			// nSides becomes its absolute value clamped to 2..MaxRoundPoints: −5 gives 5, 0 gives
			// 2, 50 gives 32.
			nSides = Math.Max(Math.Abs(nSides), 2);
			nSides = Math.Min(nSides, MaxRoundPoints);

			step = 2 * Math.PI / nSides;
			sine = Math.Sin(step);
			cosine = Math.Cos(step);
			zFactor = 1d;
			xFactor = 0d;

			for (i = 0; i < nSides; i++)
			{
				pts[i].y = y;
				// (xFactor, zFactor) starts at (0, 1) and is rotated by step each pass, so point i
				// sits at angle i × step; with four sides and radiusX 50 around cx 50, x runs 50,
				// 0, 50, 100.
				pts[i].x = cx + (int)Math.Floor(radiusX * xFactor + 0.5);
				pts[i].z = cz + (int)Math.Floor(radiusZ * zFactor + 0.5);

				tmp = zFactor * cosine + xFactor * sine;
				xFactor = xFactor * cosine - zFactor * sine;
				zFactor = tmp;
			}

			// −1 means no snapping to maxX.
			if (maxX == -1)
				return nSides;

			// the right-most points are moved to the given x
			rightX = int.MinValue;
			// Every point tied for the largest x is moved to maxX; for an odd width from 0 to 101,
			// halfX 50 gives a right-most 100, which becomes 101.
			rightIndex = -1;

			for (i = 0; i < nSides; i++)
			{
				if (pts[i].x > rightX)
				{
					rightIndex = i;
					rightX = pts[i].x;
				}
			}

			if (rightIndex == -1)
				return nSides;

			for (i = 0; i < nSides; i++)
			{
				if (pts[i].x == rightX)
					pts[i].x = maxX;
			}

			return nSides;
		}

		private static void BuildSidePlane(bool fPointed, DravoTec.WinForms.Internal.Point3D[] pts3, ref DravoTec.WinForms.Internal.Point3D p1, ref DravoTec.WinForms.Internal.Point3D p2, DravoTec.WinForms.Internal.Point3D[] ringBase, DravoTec.WinForms.Internal.Point3D[] ringTop, int index1, int index2)
		{
			// A pointed side is a triangle from the apex at mid x and z on p1.y to the base points
			// index2 then index1; swapping the indexes reverses its winding.
			if (fPointed)
			{
				// triangle from the apex to the base
				pts3[0].y = p1.y;
				pts3[0].x = (p1.x + p2.x) / 2;
				pts3[0].z = (p1.z + p2.z) / 2;

				pts3[1].y = pts3[2].y = p2.y;

				pts3[1].x = ringBase[index2].x;
				pts3[1].z = ringBase[index2].z;

				pts3[2].x = ringBase[index1].x;
				pts3[2].z = ringBase[index1].z;

				return;
			}

			// 4 points, traced from P1 to P2
			pts3[0].y = p1.y;
			// A four-corner side runs top index2, base index2, base index1, top index1.
			pts3[1].y = p2.y;
			pts3[2].y = p2.y;
			pts3[3].y = p1.y;

			pts3[0].x = ringTop[index2].x;
			pts3[1].x = ringBase[index2].x;
			pts3[2].x = ringBase[index1].x;
			pts3[3].x = ringTop[index1].x;

			pts3[0].z = ringTop[index2].z;
			pts3[1].z = ringBase[index2].z;
			pts3[2].z = ringBase[index1].z;
			pts3[3].z = ringTop[index1].z;
		}

		private static Color GetShadedColor(int index, int alpha, int red, int green, int blue, int count, int half, int divisor)
		{
			int i;

			// The distance from side 0 is folded at half the ring, so sides at equal distance
			// either way match.
			if (index < half)
				i = index;
			else
				i = count - index;

			// Each channel loses 4 × i / divisor of itself: red 240, i 1 and divisor 12 give 240 −
			// 960 / 12 = 160, and i 2 gives 80.
			return PersistenceHelper.MakeColor(alpha, red - (i * red * 4) / divisor, green - (i * green * 4) / divisor, blue - (i * blue * 4) / divisor);
		}

		public void Sphere(IGraphicsEx cv, DravoTec.WinForms.Internal.Point3D pt3, int radious, Brush brush, Pen pn)
		{
			Point pt;

			// A zero radius draws nothing; the radius is in screen pixels and is not scaled by the
			// view.
			if (radious == 0)
				return;

			pt = this.Project(ref pt3);

			// Shading follows whether SelectColor made a shadow brush.
			bool bShadow = this.shadowBrush != null;

			DrawSphereShape(cv, pt.X - radious, pt.Y - radious, radious * 2, radious * 2, brush, pn, bShadow, this.baseColor);
		}

		public static void DrawSphereShape(IGraphicsEx cv, int x, int y, int cx, int cy, Brush br, Pen pn, bool bShadow, Color clrBase)
		{
			// Without shading a plain filled and outlined circle is drawn.
			if (!bShadow)
			{
				cv.FillEllipse(br, x, y, cx, cy);
				cv.DrawEllipse(pn, x, y, cx, cy);
			}
			else
			{
				GraphicsPath gp = new GraphicsPath();

				gp.AddEllipse(x, y, cx, cy);

				PathGradientBrush pgb = new PathGradientBrush(gp);
				gp.Dispose();

				Color clrSurround, clrCenter;
				Color d1, d2;

				// find the center and surrounding colors of the path gradient
				PersistenceHelper.GetShadeColors(clrBase, out d1, out clrSurround, out d2, out clrCenter);

				// The highlight centre sits in the horizontal middle a third of the way down and
				// takes the fourth shade output; the rim takes the second.
				pgb.CenterColor = clrCenter;
				pgb.CenterPoint = new Point(x + cx / 2, y + cy / 3);
				pgb.SurroundColors = new Color[] { clrSurround };

				cv.FillEllipse(pgb, x, y, cx, cy);

				cv.DrawEllipse(pn, x, y, cx, cy);

				pgb.Dispose();
			}
		}

		#region polychart 3d objects

		/// <summary>
		/// Fills the top of a pie slice or donut segment and outlines it, returning the path, which
		/// the caller must dispose.
		/// </summary>
		private static GraphicsPath DrawPiePath(IGraphicsEx g, ref Rectangle rc, double dAngle, double dSweepAngle, Pen pn, Brush br, DravoTec.WinForms.Internal.Flag3D eFlags, ref Rectangle rcInner)
		{
			GraphicsPath gp;

			gp = new GraphicsPath();

			if ((eFlags & DravoTec.WinForms.Internal.Flag3D.PieHole) != 0)
			{	// round hole (donut) instead of a full pie
				// The outer arc runs forward and the inner arc back, so the closed figure is the
				// ring segment.
				gp.AddArc(rc, (float)dAngle, (float)dSweepAngle);
				gp.AddArc(rcInner, (float)(dAngle + dSweepAngle), (float)(-dSweepAngle));
				gp.CloseFigure();
				g.FillPath(br, gp);

				try
				{
					if ((eFlags & DravoTec.WinForms.Internal.Flag3D.InternalBorder) != 0)
					{
						g.DrawPath(pn, gp);
					}
					else
					{
						// Without InternalBorder only the two arcs are stroked, leaving the
						// straight cut edges unlined.
						g.DrawArc(pn, rc.Left, rc.Top, rc.Width, rc.Height, dAngle, dSweepAngle);
						g.DrawArc(pn, rcInner.Left, rcInner.Top, rcInner.Width, rcInner.Height, dAngle + dSweepAngle, -dSweepAngle);
					}
				}
				catch (OutOfMemoryException)
				{
				}
			}
			else
			{
				gp.AddPie(rc, (float)dAngle, (float)dSweepAngle);
				g.FillPath(br, gp);

				try
				{
					if ((eFlags & DravoTec.WinForms.Internal.Flag3D.InternalBorder) != 0)
						g.DrawPath(pn, gp);
					else
						g.DrawArc(pn, rc.Left, rc.Top, rc.Width, rc.Height, dAngle, dSweepAngle);
				}
				catch (OutOfMemoryException)
				{
				}
			}

			return gp;
		}

		// <summary>
		// <name>PieSlice </name>
		// <param name='g'>GDI+ graphics object</param>
		// <param name='rc'>drawing rectangle</param>
		// <param name='dAngle'>start angle</param>
		// <param name='dSweepAngle'>angle interval</param>
		// <param name='br'>brush - fills the panel</param>
		// <param name='pn'>pen - draws the borders</param>
		// <param name='eFlags'>slice properties (3D effects)</param>
		// <param name='nDepth'>depth of the slice</param>
		// <param name='rcInner'>inner rectangle of the donut</param>
		// </summary>
		public void PieSlice(DravoTec.WinForms.Internal.IGraphicsEx g, ref Rectangle rc, double dAngle, double dSweepAngle, Brush br, Pen pn,
													DravoTec.WinForms.Internal.Flag3D eFlags, int nDepth, ref Rectangle rcInner,
													bool drawSides, bool gradient)
		{
			// Walls are drawn before the top so the top covers their upper rims.
			Color light, medium, dark, bright;
			GraphicsPath gp;
			Blend blend;
			int i;

			// compute colors
			PersistenceHelper.GetShadeColors(this.baseColor, out light, out medium, out dark, out bright);
			// The caller's pen is set to inset alignment and stays so after the call.
			pn.Alignment = PenAlignment.Inset;

			// With 3D off the slice is drawn flat, optionally with a radial gradient.
			if (!attributes.Enabled)
			{
				if (!gradient)
				{
					gp = DrawPiePath(g, ref rc, dAngle, dSweepAngle, pn, br, eFlags, ref rcInner);
					gp.Dispose();
					return;
				}

				// external glow
				gp = new GraphicsPath();
				gp.AddEllipse(rc);
				PathGradientBrush pathBrush = new PathGradientBrush(gp);
				gp.Dispose();

				if ((eFlags & DravoTec.WinForms.Internal.Flag3D.PieHole) != 0)
				{
					// Share of the width outside the hole; rc width 200 and hole width 100 give
					// 0.5 and blend positions 0, 0.2, about 0.3, 0.5 and 1.
					float dMinimalRadius = (rc.Width - (float)rcInner.Width) / rc.Width;

					blend = new Blend(5);
					blend.Factors[0] = 1f;
					blend.Factors[1] = 0f;
					blend.Factors[2] = 0f;
					blend.Factors[3] = 1f;
					blend.Factors[4] = 1f;
					blend.Positions[0] = 0f;
					blend.Positions[1] = dMinimalRadius / 2.5f;
					blend.Positions[2] = dMinimalRadius / 1.66f;
					blend.Positions[3] = dMinimalRadius;
					blend.Positions[4] = 1f;
				}
				else
				{
					blend = new Blend(3);
					blend.Factors[0] = 1f;
					blend.Factors[1] = 0f;
					blend.Factors[2] = 0f;
					blend.Positions[0] = 0f;
					blend.Positions[1] = 0.2f;
					blend.Positions[2] = 1f;
				}

				pathBrush.Blend = blend;
				pathBrush.CenterColor = medium;
				pathBrush.SurroundColors = new Color[] { this.baseColor };

				gp = DrawPiePath(g, ref rc, dAngle, dSweepAngle, pn, pathBrush, eFlags, ref rcInner);
				pathBrush.Dispose();
				gp.Dispose();
				return;
			}

			// Both ends are normalised by GeometryHelper before the 180-degree tests.
			double dStart = dAngle, dEnd = dAngle + dSweepAngle;
			LinearGradientBrush brushGradient = null;
			Brush brushSide;

			GeometryHelper.NormalizeAngle(ref dStart);
			GeometryHelper.NormalizeAngle(ref dEnd);

			// Walls use the light brush without shadows, otherwise a horizontal gradient that is
			// disposed once the walls are done.
			if (attributes.Shadow == Shadow.None)
			{
				brushSide = this.lightBrush;
			}
			else
			{
				brushGradient = new LinearGradientBrush(rc, medium, this.baseColor, LinearGradientMode.Horizontal);
				brushSide = brushGradient;
			}

			// inner wall of the donut
			if ((eFlags & DravoTec.WinForms.Internal.Flag3D.PieHole) != 0 &&
				(dStart > 180d || dEnd > 180d || Math.Abs(dSweepAngle) > 180d))
			{
				// GDI+ angles grow clockwise from +x, so 0 to 180 is the lower half; the inner
				// wall shows where the slice reaches past 180, and its blend puts baseColor at
				// both ends and medium in the middle.
				if (brushGradient != null)
				{
					blend = new Blend(3);
					blend.Factors[0] = 1f;
					blend.Factors[1] = 0f;
					blend.Factors[2] = 1f;
					blend.Positions[0] = 0f;
					blend.Positions[1] = 0.5f;
					blend.Positions[2] = 1f;
					brushGradient.Blend = blend;
				}

				// The lower rim of the hole is the hole rectangle moved down by nDepth; both arcs
				// grow by a pixel on each side.
				Rectangle rcInnerBottom = new Rectangle(new Point(rcInner.Left, rcInner.Top + nDepth), rcInner.Size);

				gp = new GraphicsPath();
				gp.AddArc(rcInner.Left - 1, rcInner.Top - 1, rcInner.Width + 2, rcInner.Height + 2, (float)dAngle, (float)dSweepAngle);
				gp.AddArc(rcInnerBottom.Left - 1, rcInnerBottom.Top - 1, rcInnerBottom.Width + 2, rcInnerBottom.Height + 2, (float)(dAngle + dSweepAngle), (float)(-dSweepAngle));
				gp.CloseFigure();

				if ((eFlags & DravoTec.WinForms.Internal.Flag3D.InternalBorder) == 0)
				{
					g.DrawArc(pn, rc.Left, rc.Top, rc.Width, rc.Height, dAngle, dSweepAngle);
					g.DrawArc(pn, rcInner.Left, rcInner.Top, rcInner.Width, rcInner.Height, dAngle + dSweepAngle, -dSweepAngle);
				}
				else
				{
					g.DrawPath(pn, gp);
				}

				g.FillPath(brushSide, gp);
				gp.Dispose();
			}

			// outer wall
			if (dStart < 180d || dEnd < 180d || Math.Abs(dSweepAngle) > 180d)
			{
				// The outer wall shows where the slice touches 0 to 180, with medium at both ends
				// and baseColor in the middle.
				if (brushGradient != null)
				{
					blend = new Blend(3);
					blend.Factors[0] = 0f;
					blend.Factors[1] = 1f;
					blend.Factors[2] = 0f;
					blend.Positions[0] = 0f;
					blend.Positions[1] = 0.5f;
					blend.Positions[2] = 1f;
					brushGradient.Blend = blend;
				}

				// The lower rim is rc moved down by nDepth.
				Rectangle rcBottom = new Rectangle(new Point(rc.Left, rc.Top + nDepth), rc.Size);
				int nParts = 1;
				bool fSplit = false;
				float angleFrom, angleTo;
				int nMiddle;

				if (Math.Abs(dSweepAngle) > 180d && dStart < 180d && dEnd < 180d)
				{	// the slice shows the wall at both ends
					// A slice over 180 degrees whose ends both lie below 180 wraps over the top,
					// so its wall is drawn as two pieces, one ending at 0 and one at 180 degrees.
					nParts = 2;
					fSplit = true;
				}

				// The decrement happens after the test, so nParts 2 runs twice, with values 1 then
				// 0 inside.
				while (nParts-- != 0)
				{
					angleFrom = (float)dStart;
					angleTo = (float)dEnd;

					if (fSplit)
					{
						if (nParts == 1)
						{
							if (dSweepAngle > 0d)
								angleTo = 0f;
							else
								angleFrom = 180f;
						}
						else
						{
							if (dSweepAngle < 0d)
								angleTo = 0f;
							else
								angleFrom = 180f;
						}
					}

					// only the front half of the wall is visible
					if (angleFrom > 180f)
						angleFrom = dSweepAngle < 0d ? 180f : 0f;

					// Ends beyond 180 degrees are clamped to 0 or 180, depending on the sweep
					// direction, so only the lower half gets a wall.
					if (angleTo > 180f)
						angleTo = dSweepAngle < 0d ? 0f : 180f;

					// Both ends clamped to 180 would give an empty wall, so one moves to 0 and the
					// piece spans the half.
					if (angleFrom == 180f && angleTo == 180f)
					{
						if (dSweepAngle < 0d)
							angleTo = 0f;
						else
							angleFrom = 0f;
					}

					gp = new GraphicsPath();
					gp.AddArc(rc.Left, rc.Top, rc.Width, rc.Height, angleFrom, angleTo - angleFrom);
					gp.AddArc(rcBottom.Left, rcBottom.Top, rcBottom.Width, rcBottom.Height, angleTo, angleFrom - angleTo);
					gp.CloseFigure();
					gp.FillMode = System.Drawing.Drawing2D.FillMode.Winding;
					g.FillPath(brushSide, gp);

					if ((eFlags & DravoTec.WinForms.Internal.Flag3D.InternalBorder) == 0)
					{
						g.DrawArc(pn, rc.Left, rc.Top, rc.Width, rc.Height, (double)angleFrom, (double)(angleTo - angleFrom));
						g.DrawArc(pn, rcBottom.Left, rcBottom.Top, rc.Width, rc.Height, (double)angleTo, (double)(angleFrom - angleTo));
						// Vertical lines at the ellipse's right or left extreme close a wall piece
						// ending at 0 or 180; for rc.Y 10 and height 100 they start at y 60 and
						// run nDepth + 1 pixels down.
						nMiddle = (rc.Y + rc.Bottom) / 2;

						if (angleTo == 0f || angleFrom == 0f)
							g.DrawLine(pn, rc.Right, nMiddle, rc.Right, nMiddle + nDepth + 1);

						if (angleTo == 180f || angleFrom == 180f)
							g.DrawLine(pn, rc.X, nMiddle, rc.X, nMiddle + nDepth + 1);
					}
					else
					{
						g.DrawPath(pn, gp);
					}

					gp.Dispose();
				}
			}

			if (brushGradient != null)
				brushGradient.Dispose();

			// top of the slice
			gp = DrawPiePath(g, ref rc, dAngle, dSweepAngle, pn, br, eFlags, ref rcInner);

			// With drawSides the straight cut faces are extruded from the end points of the top
			// path's lines.
			if (drawSides)
			{
				Point[] edges = new Point[4];
				Point[] side;
				PointF[] pathPoints = gp.PathPoints;
				PointF pt;
				int nEdges = 0;

				// collect the end points of the straight edges
				for (i = 0; i < pathPoints.Length; i++)
				{
					pt = pathPoints[i];

					// GDI+ path point types: 0 starts a figure, 1 ends a line, and the 128 bit
					// marks a closing point; each adds its end points to edges.
					if (gp.PathTypes[i] == 0)
					{
						edges[nEdges].X = (int)pt.X;
						edges[nEdges++].Y = (int)pt.Y;
					}
					else if (gp.PathTypes[i] == 1)
					{
						edges[nEdges].X = (int)pathPoints[i - 1].X;
						edges[nEdges++].Y = (int)pathPoints[i - 1].Y;
						edges[nEdges].X = (int)pt.X;
						edges[nEdges++].Y = (int)pt.Y;
					}
					else if ((gp.PathTypes[i] & 128) != 0)
					{
						edges[nEdges].X = (int)pt.X;
						edges[nEdges++].Y = (int)pt.Y;
					}
				}

				side = new Point[4];

				// cut at the start of the slice
				if ((dSweepAngle > 0d && edges[0].X + 1 < edges[3].X) ||
					(dSweepAngle < 0d && edges[0].X > edges[3].X + 1))
				{
					// The start cut is drawn when its two points are more than a pixel apart in x
					// in the sweep's direction, as a quadrilateral extruded nDepth downward and
					// filled with the light brush.
					side[0] = edges[0];
					side[1] = edges[3];
					side[2] = edges[3];
					side[2].Y += nDepth;
					side[3] = edges[0];
					side[3].Y += nDepth;

					g.FillPolygon(this.lightBrush, side);
					g.DrawPolygon(pn, side);
				}

				// cut at the end of the slice
				if ((dSweepAngle > 0d && edges[2].X + 1 < edges[1].X) ||
					(dSweepAngle < 0d && edges[2].X > edges[1].X + 1))
				{
					// The end cut uses edges 1 and 2 the same way.
					side[0] = edges[1];
					side[1] = edges[2];
					side[2] = edges[2];
					side[2].Y += nDepth;
					side[3] = edges[1];
					side[3].Y += nDepth;

					g.FillPolygon(this.lightBrush, side);
					g.DrawPolygon(pn, side);
				}
			}

			gp.Dispose();
		}

		#endregion

		#endregion
	}
}
