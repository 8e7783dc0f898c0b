/*
 * Draws a series as a smoothed curve or as a curve filled down to the zero line, in two passes
 * over the same points. In the first pass Paint stores each point's pixel position in a buffer
 * offset by margin and records runs of points as segments, breaking them at hidden values and at
 * pen or brush changes. At the last point BuildSegments pads the buffer ends with neighbouring
 * data, computes spline coefficients when the graphics native curve is not used, and the point
 * cursor is rewound. In the second pass each segment is drawn when its second point is reached,
 * either through the graphics curve call or pixel by pixel via PaintInterpolated and SplineY, and
 * markers are drawn through Line.PaintPoint.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using DravoTec.WinForms;
using System.Drawing.Drawing2D;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms.Galleries {
	[DesignerSerializer("DravoTec.Designer.GalleryObjSerializer,DravoTec.Designer, Version=7.0.4770.21933", "System.ComponentModel.Design.Serialization.CodeDomSerializer")]
	public sealed class Curve : IGalleryType, IPersistable, IRequiresAmbient
	{
		IAmbient ambient;

		/// <summary>
		/// Pixel position of the previous marker, used as the start of the line passed to
		/// Line.PaintPoint.
		/// </summary>
		int lastX, lastY;
		/// <summary>
		/// Next free index in points during the first pass; starts at margin, not zero.
		/// </summary>
		int count;
		bool secondPass;
		/// <summary>
		/// Pixel positions of the stored points, with margin extra slots on each side that
		/// BuildSegments fills so the curve has context past the first and last points.
		/// </summary>
		System.Drawing.Point[] points;
		/// <summary>
		/// These three arrays hold the tridiagonal system for the natural cubic spline: diagonal
		/// and rightSide are overwritten during elimination and secondDerivatives receives the
		/// solution.
		/// </summary>
		double[] diagonal;
		double[] rightSide;
		double[] secondDerivatives;
		/// <summary>
		/// Flat list of four ints per segment: final flag (1 or 0), data index of the segment's
		/// first point, and its start and exclusive end index in points.
		/// </summary>
		System.Collections.ArrayList segmentList;
		int[] segments;
		int segmentStart, segmentStartPoint, segmentIndex;
		bool useNativeCurve;
		bool usePathForCurve;
		/// <summary>
		/// Number of padding slots on each side of points; also caps how many extra neighbours
		/// AddExtraPoints fetches.
		/// </summary>
		int margin;
		/// <summary>
		/// Buffer index of the last stored point, the base from which the trailing padding is
		/// filled.
		/// </summary>
		int lastIndex;
		float tension;

		bool native;

		string tooltip;

		public Curve()
		{
			margin = 2;
			native = true;
			tension = 0.5f;
		}

		/// <summary>
		/// The same call reads or writes, depending on persist; the third argument is the default,
		/// matching the constructor.
		/// </summary>
		void IPersistable.Serialize(bool read, IPersistBase persist) {
			persist.Serialize("Native", ref native, true);
			persist.Serialize("Tension", ref tension, 0.5f);
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient) {
			this.ambient = ambient;
		}

		void IGalleryType.Reset()
		{
			ResetState();
		}

		/// <summary>
		/// Clears the segment list, so AllocateBuffers must already have created it.
		/// </summary>
		internal void ResetState()
		{
			count = this.margin;
			secondPass = false;
			segmentStart = this.margin;
			segmentList.Clear();
			segments = null;
			segmentIndex = 0;
		}

		int IGalleryType.GetNumSeries(int numComp)
		{
			return 1;
		}

		/// <summary>
		/// Component count 6 adds NeedPen and Marker and drops MustCluster; every other count gets
		/// the second set.
		/// </summary>
		GalleryProp IGalleryType.GetProperties(int numComp)
		{
			if(numComp == 6)
				return GalleryProp.NeedPen		|
					GalleryProp.Connected		|
					GalleryProp.Marker			|
					GalleryProp.XY				|
					GalleryProp.Centered		|
					GalleryProp.Axis			|
					GalleryProp.NoClip;

			return	GalleryProp.Connected 		|
					GalleryProp.MustCluster		|
					GalleryProp.XY				|
					GalleryProp.Centered		|
					GalleryProp.Axis			|
					GalleryProp.NoClip;
		}

		/// <summary>
		/// A DesignString stored here is what ToString returns afterwards.
		/// </summary>
		object IGalleryType.GetAttr(int numComp, GalleryAttribute attr, object aux, PaintMarkBase pmb)
		{
			switch(attr)
			{
				case GalleryAttribute.Highlight:
					return Chart.GetPointAttributes(Gallery.Lines, aux);

                case GalleryAttribute.NumSeriesPaint:
                    return null;

                case GalleryAttribute.DesignString:
                    this.tooltip = aux as string;
                    return null;

			}
			return null;
		}

		/// <summary>
		/// Called once per point, twice over the series: the first pass only collects and the
		/// second draws.
		/// </summary>
		void IGalleryType.Paint(int numComp, PaintMarkBase pmb, out int startOffset, out int markOffset)
		{
			startOffset = 0;
			markOffset = 1;

			// Buffers are sized and state cleared on the first point of each series, before
			// anything is stored.
			if (pmb.m_bFirst)
			{
				AllocateBuffers(pmb);
				ResetState();
				segmentStartPoint = pmb.m_firstPoint;
			}

			int x = pmb.m_p3DMarker.x;
			int y = pmb.m_p3DMarker.y;

			if (!secondPass)
			{
				// Empty values are neither stored nor counted, so they leave no gap in the buffer.
				if (pmb.m_dValue == double.MaxValue)
					return;

				bool addPoint = true;
				// A hidden point closes the open segment and is not stored; when the segment was
				// closed, or the point is visible, the next segment begins at this point.
				if (pmb.m_hiddenCount != 0)
				{
					bool closed;
					if (pmb.m_hidden)
					{
						closed = CloseSegment(pmb, true);
						addPoint = false;
					}
					else
					{
						closed = true;
					}

					if (closed)
					{
						segmentStartPoint = pmb.m_currentPoint;
						segmentStart = count;
					}
				}

				// On a pen or brush change the open segment is closed and the new one starts at
				// the previous stored point, so adjacent segments share one point and the curve
				// stays joined.
				if ((pmb.m_flags & (PaintMarkFlags.NewBrush | PaintMarkFlags.NewPen)) != 0 && count != margin && addPoint && CloseSegment(pmb, false))
				{
					segmentStartPoint = pmb.m_currentPoint - pmb.m_pointSign;
					segmentStart = count - 1;
				}

				if (addPoint)
				{
					points[count].X = x;
					points[count].Y = pmb.m_xyValue;
					lastIndex = count;
					count++;
				}

				pmb.m_nValues++;

				// After the last point the first pass ends: the final segment is closed, count
				// rewinds to margin and the current point is set one step before the first, so the
				// second pass starts from the first point.
				if (pmb.m_currentPoint == pmb.m_lastPoint)
				{
					CloseSegment(pmb, true);
					secondPass = true;
					count = margin;
					pmb.m_currentPoint = pmb.m_firstPoint - pmb.m_pointSign;
					pmb.m_bHitMarker = false;
					segmentStartPoint = pmb.m_firstPoint;
					BuildSegments(pmb);
				}

				segmentIndex = 0;
				return;
			}

			// A segment is drawn when the cursor sits one step past its recorded start point;
			// segments are consumed in order, four ints at a time.
			if (segmentIndex < segments.Length && segments[segmentIndex + 1] == pmb.m_currentPoint - pmb.m_pointSign)
			{
				PaintSegments(pmb, segmentIndex, segmentIndex + 4);
				segmentIndex += 4;
			}

			// Only the flat Curve gallery asks PaintPoint for the inverted form; 3D never does.
			bool inverted;
			if (pmb.IsFlag(AttributesFlags.Show3D))
				inverted = false;
			else
				inverted = pmb.m_attributesThis.gallery == Gallery.Curve;

			Line.PaintPoint(pmb, lastX, lastY, x, y, inverted);

			if (pmb.m_dValue != double.MaxValue)
				count++;

			// After the second pass reaches the last point, state is cleared for the next paint.
			if (pmb.m_currentPoint == pmb.m_lastPoint)
				ResetState();

			lastX = x;
			lastY = y;
		}

		/// <summary>
		/// Buffer length is the mark count plus margin on both sides; for 5 marks and margin 2 that
		/// is 9 slots.
		/// </summary>
		void AllocateBuffers(PaintMarkBase pmb)
		{
			int nLines = pmb.m_scaleInfo.m_nNumMark;

			if(pmb.IsFlag(AttributesFlags.Show3D))
			{
				this.useNativeCurve = false;
			}
			else
			{
				GraphicsExCaps caps = pmb.m_gx.Caps;
				// Capability bit 1 allows the native curve call and bit 2 routes it through a
				// path; 3D or Native set to false forces the interpolated drawing.
				this.useNativeCurve = (((int)caps & 1) != 0);
				this.usePathForCurve = (((int)caps & 2) != 0);
			}

			if(!this.native)
				this.useNativeCurve = false;

			if(this.segmentList == null)
				this.segmentList = new System.Collections.ArrayList();

			nLines += margin * 2;

			// Arrays are replaced only when the length changes, so repeated paints of the same
			// size reuse them.
			if(this.points == null || this.points.Length != nLines)
			{
				this.points = new Point[nLines];
				this.diagonal = new double[nLines];
				this.rightSide = new double[nLines];
				this.secondDerivatives = new double[nLines];
			}
		}

		/// <summary>
		/// Returns false when a hit test found the point under the cursor, which stops
		/// PaintSegments; pointCount is the number of intervals starting at buffer index start.
		/// </summary>
		private bool PaintSegment(PaintMarkBase pmb, int start, int pointCount, int startPoint)
		{
			int length = this.points.Length;
			if (start >= length)
				return true;

			// Clamps n so that start + n stays inside the buffer.
			int n = System.Math.Min(length - start - 1, pointCount);

			// While hit testing without native drawing or with X data, each interval is tested
			// alone so a hit can name the following point.
			if (pmb.m_bDetecting && ((pmb.m_flags & PaintMarkFlags.UseXData) != 0 || !this.useNativeCurve) && n > 1)
			{
				for (int i = 0; i < n; i++)
				{
					int nextPoint = startPoint + pmb.m_pointSign;
					if (!PaintSegment(pmb, start, 1, startPoint))
					{
						pmb.m_currentPoint = nextPoint;
						return false;
					}
					start++;
					startPoint = nextPoint;
				}
				return true;
			}

			if (!this.useNativeCurve)
			{
				for (int i = 0; i < n; i++, start++)
				{
					PaintInterpolated(pmb, start, i, n, this.points[start].X, this.points[start].Y, this.points[start + 1].X, this.points[start + 1].Y);
				}
			}
			else
			{
				// If the graphics call throws OutOfMemoryException, this segment is left undrawn
				// and painting continues.
				try
				{
					// The area is the curve closed by lines down to the zero line and back to the
					// first point.
					if (pmb.m_attributesThis.gallery == Gallery.CurveArea)
					{
						Point[] corners = new Point[4];
						GraphicsPath pathFill = new GraphicsPath();
						pathFill.AddCurve(this.points, start, n, this.tension);
						corners[0] = this.points[start + n];
						corners[1] = new Point(this.points[start + n].X, pmb.m_xyZero);
						corners[2] = new Point(this.points[start].X, pmb.m_xyZero);
						corners[3] = this.points[start];
						pathFill.AddLines(corners);
						pmb.m_gx.FillPath(pmb.m_brushFill, pathFill);
						pmb.m_gx.DrawPath(pmb.m_penBorder, pathFill);
						pathFill.Dispose();

						if (pmb.IsFlag(AttributesFlags.InternalBorder))
						{
							for (int i = start; i < start + n; i++)
								pmb.m_gx.DrawLine(pmb.m_penBorder, this.points[i].X, this.points[i].Y, this.points[i].X, pmb.m_xyZero);
						}
					}
					else if (!this.usePathForCurve)
					{
						pmb.m_gx.DrawCurve(pmb.m_penBorder, this.points, start, n, this.tension);
					}
					else
					{
						GraphicsPath pathCurve = new GraphicsPath();
						pathCurve.AddCurve(this.points, start, n, this.tension);
						pmb.m_gx.DrawPath(pmb.m_penBorder, pathCurve);
						pathCurve.Dispose();
					}
				}
				catch (OutOfMemoryException)
				{
				}
			}

			// Past this point a hit was found; the current point is set to the nearer end in
			// painting direction.
			if (!pmb.m_bDetecting || !pmb.DetectCheck())
				return true;

			int endPoint = startPoint + pointCount * pmb.m_pointSign;

			if (pmb.m_pointSign > 0)
				pmb.m_currentPoint = startPoint;
			else
				pmb.m_currentPoint = endPoint;

			if ((pmb.m_flags & PaintMarkFlags.UseXData) != 0 || n == 1)
				return false;

			// With several intervals the point is estimated from the cursor's X pixel, then
			// clamped into the segment's range of data indexes.
			pmb.m_currentPoint = (int)pmb.m_axisX.PixelToValue(pmb.m_xDetect) - 1;
			if (startPoint > endPoint)
				PersistenceHelper.Swap(ref startPoint, ref endPoint);

			pmb.m_currentPoint = System.Math.Max(pmb.m_currentPoint, startPoint);
			pmb.m_currentPoint = System.Math.Min(pmb.m_currentPoint, endPoint);
			return false;
		}

		/// <summary>
		/// Walks outward from a data point, skipping hidden values, and writes up to margin
		/// neighbours into the slots next to index; stops at either end of the data and returns how
		/// many it wrote.
		/// </summary>
		int AddExtraPoints(PaintMarkBase pmb, int point, int index, int step)
		{
			int nValues = 0;
			double dValue;

			while(nValues < this.margin)
			{
				point += step * pmb.m_pointSign;

				if(point < 0)
					break;

				if(point >= pmb.m_scaleInfo.m_pointCount)
					break;

				dValue = pmb.m_scaleInfo.m_data.Y[pmb.m_currentSeries, point];

				if(DataValues.IsHiddenValue(dValue))
					continue;

				index += step;
				this.points[index].Y = pmb.m_axisY.ValueToPixel(pmb.m_scaleInfo, dValue);
				this.points[index].X = pmb.GetMarkerPos(pmb.m_currentSeries, point, out dValue);
				nValues++;
			}
			return nValues;
		}

		/// <summary>
		/// A run with fewer than two stored points is not recorded and false is returned, so
		/// callers keep the old segment start.
		/// </summary>
		bool CloseSegment(PaintMarkBase pmb, bool final)
		{
			if(System.Math.Abs(count - segmentStart) <= 1)
				return false;

			this.segmentList.Add(final ? 1 : 0);
			this.segmentList.Add(this.segmentStartPoint);
			this.segmentList.Add(this.segmentStart);
			this.segmentList.Add(this.count);
			return true;
		}

		/// <summary>
		/// With margin 2 and one extra point found before the first, slot 1 holds that point and
		/// slot 0 is copied from it; with none found, both slots copy the first real point.
		/// </summary>
		private void BuildSegments(PaintMarkBase pmb)
		{
			int addedStart = AddExtraPoints(pmb, pmb.m_firstPoint, this.margin, -1);
			int index = this.margin - addedStart;
			Point pad = this.points[index];
			for (index--; index >= 0; index--)
				this.points[index] = pad;

			int addedEnd = AddExtraPoints(pmb, pmb.m_lastPoint, this.lastIndex, 1);
			index = this.lastIndex + addedEnd;
			if (index < this.points.Length)
			{
				pad = this.points[index];
				for (index++; index < this.points.Length; index++)
					this.points[index] = pad;
			}

			// Spline coefficients cover the padded range, so the end intervals bend toward the
			// hidden neighbours instead of flattening.
			if (!this.useNativeCurve)
				ComputeSpline(this.margin - addedStart, this.lastIndex + addedEnd);

			this.segments = (int[]) this.segmentList.ToArray(typeof(System.Int32));
		}

		/// <summary>
		/// Draws segments from the group at nMin up to, not including, nMax, applying the clip
		/// region only for this call.
		/// </summary>
		private void PaintSegments(PaintMarkBase pmb, int nMin, int nMax)
		{
			if (pmb.m_regionClip != null)
				pmb.m_gx.Clip = pmb.m_regionClip;

			nMax = System.Math.Min(this.segments.Length, nMax);

			int nCurrent = nMin;
			while (nCurrent < nMax)
			{
				// Skips the final flag of each group.
				nCurrent++;
				int startPoint = segments[nCurrent++];
				int start = segments[nCurrent++];
				int end = segments[nCurrent++];
				// A segment of end − start stored points has one fewer interval; a group of 3
				// points gives nPix 2.
				int nPix = System.Math.Abs(end - start) - 1;

				if (nPix >= 1 && !PaintSegment(pmb, start, nPix, startPoint))
					break;
			}

			if (pmb.m_regionClip != null)
				pmb.m_gx.Clip = pmb.m_regionFull;
		}

		private double SegmentWidth(int index)
		{
			return this.points[index + 1].X - this.points[index].X;
		}

		/// <summary>
		/// Builds and solves the tridiagonal system for a natural cubic spline through points
		/// first..last, with second derivatives zero at both ends.
		/// </summary>
		private void ComputeSpline(int first, int last)
		{
			int i;

			// Zero widths and zero diagonals are replaced by 1 so repeated X pixels never divide
			// by zero.
			for (i = first + 1; i < last; i++)
			{
				this.diagonal[i] = 2 * (this.points[i + 1].X - this.points[i - 1].X);
				if (this.diagonal[i] == 0)
					this.diagonal[i] = 1;
			}

			for (i = first + 1; i < last; i++)
			{
				double width = SegmentWidth(i);
				if (width == 0)
					width = 1;

				double previousWidth = SegmentWidth(i - 1);
				if (previousWidth == 0)
					previousWidth = 1;

				this.rightSide[i] = 6 * ((this.points[i + 1].Y - this.points[i].Y) / width - (this.points[i].Y - this.points[i - 1].Y) / previousWidth);
			}

			this.secondDerivatives[first] = 0;
			this.secondDerivatives[last] = 0;

			// Forward elimination folds each row into the next.
			for (i = first + 1; i < last - 1; i++)
			{
				this.rightSide[i + 1] -= this.rightSide[i] * SegmentWidth(i) / this.diagonal[i];
				this.diagonal[i + 1] -= SegmentWidth(i) * SegmentWidth(i) / this.diagonal[i];
			}

			// Back substitution from the right end fills the second derivatives.
			for (i = last - 1; i > first; i--)
			{
				this.secondDerivatives[i] = (this.rightSide[i] - SegmentWidth(i) * this.secondDerivatives[i + 1]) / this.diagonal[i];
			}
		}

		/// <summary>
		/// Draws one interval between two stored points along the spline, in 3D as a band of
		/// 6-pixel trapezoids and in 2D one pixel column at a time.
		/// </summary>
		private void PaintInterpolated(PaintMarkBase pmb, int index, int segment, int segmentCount, int x0, int y0, int x1, int y1)
		{
			int xSign = pmb.m_scaleInfo.m_xSign;

			// xSign makes the tests work for a reversed X axis; an interval wholly left or right
			// of the plot is skipped.
			if (x0 * xSign < pmb.m_minXPix * xSign && x1 * xSign < pmb.m_minXPix * xSign)
				return;

			if (x0 * xSign > pmb.m_maxXPix * xSign && x1 * xSign > pmb.m_maxXPix * xSign)
				return;

			IGraphicsEx g = pmb.m_gx;
			int x;
			int y = 0;

			if (pmb.IsFlag(AttributesFlags.Show3D))
			{
				IEngine3D engine3D = pmb.m_engine3D;
				int zFront = pmb.m_p3DMarker.z;
				int zBack = zFront;

				Point3D visiblePoint;
				// The depth side is chosen by probing visibility of a point behind the plane.
				if (engine3D.IsVisible(0, 0, -100, out visiblePoint))
					zBack += pmb.m_zWidth;
				else
					zFront += pmb.m_zWidth;

				// Only the last interval of a run gets an end cap, on the side facing the drawing
				// direction.
				int capX = pmb.m_bDetecting ? x0 : x1;
				Face capFace;

				if (x0 <= x1)
				{
					capFace = pmb.m_bDetecting ? Face.Left : Face.Right;
				}
				else
				{
					PersistenceHelper.Swap(ref x0, ref x1);
					PersistenceHelper.Swap(ref y0, ref y1);
					capFace = pmb.m_bDetecting ? Face.Right : Face.Left;
				}

				if (segment != segmentCount - 1)
					capFace = Face.None;

				Face faces;
				if (pmb.m_attributesThis.gallery == Gallery.CurveArea)
				{
					faces = Face.Front | Face.Back | Face.Top | Face.Bottom | Face.NoSideBorders;
				}
				else
				{
					faces = Face.Top | Face.Bottom | Face.NoSideBorders;
					capFace = Face.None;
				}

				Point3D p1 = new Point3D();
				Point3D p2 = new Point3D();
				p1.z = zFront;
				p2.z = zBack;

				y = y0;
				bool clipped = false;
				x = x0;

				// For x0 = 0 and x1 = 14 the steps are 0–6, 6–12 and 12–14.
				while (x < x1)
				{
					p1.x = x;
					p1.y = y;
					x += 6;
					x = System.Math.Min(x, x1);
					p2.x = x;
					y = SplineY(x, index);

					// Area bands are clamped vertically into the plot and reach down to the zero
					// line.
					if (pmb.m_attributesThis.gallery == Gallery.CurveArea)
					{
						y = System.Math.Min(y, pmb.m_minYPix);
						y = System.Math.Max(y, pmb.m_maxYPix);
						p1.y = System.Math.Min(p1.y, pmb.m_minYPix);
						p1.y = System.Math.Max(p1.y, pmb.m_maxYPix);
						p2.y = pmb.m_xyZero;

						Face trapezoidFaces = faces;
						if (p1.x == capX || p2.x == capX)
							trapezoidFaces |= capFace;

						Brush brushClip = pmb.m_clippedFlags != 0 ? pmb.m_brushClipped : null;
						engine3D.Trapezoid(g, p1, p2, pmb.m_brushFill, pmb.m_penBorder, brushClip, trapezoidFaces, Flag3D.None, 0, y - p1.y);
						continue;
					}

					p2.y = y;

					// Once a band leaves the plot vertically, it is cut where it crosses the lower
					// or upper edge; p2 moves to the exit and, while outside, p1 moves to the
					// re-entry.
					if (clipped || y > pmb.m_minYPix || y < pmb.m_maxYPix)
					{
						// Equal Y would divide by zero in the crossing formula.
						if (y == p1.y)
							continue;

						pmb.m_clippedFlags = Outside.Up;

						int crossX = (int)((double)((pmb.m_minYPix - p1.y) * (x - p1.x)) / (double)(y - p1.y) + p1.x);
						int crossY;

						if (crossX < p1.x || crossX > x)
						{
							crossX = (int)((double)((pmb.m_maxYPix - p1.y) * (x - p1.x)) / (double)(y - p1.y) + p1.x);
							if (crossX < p1.x || crossX > x)
							{
								clipped = true;
								continue;
							}
							crossY = pmb.m_maxYPix;
						}
						else
						{
							crossY = pmb.m_minYPix;
						}

						if (clipped)
						{
							p1.x = crossX;
							p1.y = crossY;
						}
						else
						{
							p2.x = crossX;
							p2.y = crossY;
						}

						clipped = y > pmb.m_minYPix || y < pmb.m_maxYPix;
					}
					else
					{
						clipped = false;
					}

					engine3D.Trapezoid(g, p1, p2, pmb.m_brushFill, pmb.m_penBorder, null, faces, Flag3D.None, p1.y - p2.y, p2.y - p1.y);
				}

				// The vertical edge at x0 is drawn on the first interval, or on every interval
				// with internal borders.
				if (pmb.m_attributesThis.gallery == Gallery.CurveArea && (pmb.IsFlag(AttributesFlags.InternalBorder) || index == this.margin))
				{
					engine3D.MoveTo3D(g, x0, pmb.m_xyZero, zFront);
					engine3D.LineTo3D(g, pmb.m_penBorder, x0, y0, zFront);
					engine3D.LineTo3D(g, pmb.m_penBorder, x0, y0, zBack);
				}
				return;
			}

			// The 2D loop needs ascending X, and the X range is clamped to the plot.
			if (x0 > x1)
			{
				PersistenceHelper.Swap(ref x0, ref x1);
				PersistenceHelper.Swap(ref y0, ref y1);
			}

			x0 = System.Math.Max(pmb.m_minXPix, x0);
			x1 = System.Math.Min(pmb.m_maxXPix, x1);

			bool previousClipped = true;
			bool currentClipped = true;
			int previousX = 0;
			int previousY = 0;
			// Smoothing is switched off for the per-pixel lines and restored afterwards.
			SmoothFlags smooth = g.Smooth;
			g.Smooth = SmoothFlags.None;

			// Endpoint pixels take the stored Y exactly, so adjacent intervals meet without a
			// seam.
			for (x = x0; x <= x1; x++)
			{
				if (x == x0)
					y = y0;
				else if (x == x1)
					y = y1;
				else
					y = SplineY(x, index);

				// Y is clamped to the plot; a line is drawn only when the previous or current
				// pixel is inside.
				if (y > pmb.m_minYPix || y < pmb.m_maxYPix)
				{
					y = System.Math.Min(y, pmb.m_minYPix);
					y = System.Math.Max(y, pmb.m_maxYPix);
					currentClipped = true;
					pmb.m_clippedFlags = Outside.Up;
				}
				else
				{
					currentClipped = false;
				}

				if (x == x0)
				{
					previousX = x;
					previousY = y;
				}

				if (!previousClipped || !currentClipped)
				{
					g.DrawLine(pmb.m_penBorder, previousX, previousY, x, y);
					previousX = x;
					previousY = y;
				}

				// The area is filled as one-pixel columns from the curve to the zero line.
				if (pmb.m_attributesThis.gallery == Gallery.CurveArea)
					g.FillRectangle(pmb.m_brushFill, x, y, 1, pmb.m_xyZero - y);

				previousClipped = currentClipped;
			}

			g.Smooth = smooth;

			if (pmb.m_attributesThis.gallery != Gallery.CurveArea)
				return;

			g.DrawLine(pmb.m_penBorder, x0, pmb.m_xyZero, x1, pmb.m_xyZero);

			if (pmb.m_currentPoint == pmb.m_firstPoint + 1)
				g.DrawLine(pmb.m_penBorder, x0, pmb.m_xyZero, x0, y0);

			// The loop leaves x one past x1, hence x − 1 for the right edge.
			if (pmb.m_currentPoint == pmb.m_lastPoint || pmb.IsFlag(AttributesFlags.InternalBorder))
				g.DrawLine(pmb.m_penBorder, x - 1, pmb.m_xyZero, x - 1, y);
		}

		private static double CubicTerm(double p)
		{
			return p*p*p-p;
		}

		/// <summary>
		/// For points (0, 0) and (10, 20) with zero second derivatives, px 5 gives t 0.5 and linear
		/// 10, plus a curve term of 0.
		/// </summary>
		private int SplineY(int px, int segment)
		{
			//--- find the Y pixel coordinate where the vertical
			//--- line passing through 'px' pixel coordinate intersects
			//--- the interpolated curve
			double width = SegmentWidth(segment);
			if (width == 0)
				width = 1;

			// t runs from 0 at the left point to 1 at the right.
			double t = (px - this.points[segment].X) / width;
			double linear = t * this.points[segment + 1].Y + (1.0 - t) * this.points[segment].Y;
			// The curve term uses the raw width, so a zero-width interval adds nothing.
			double curve = SegmentWidth(segment) * SegmentWidth(segment) * (CubicTerm(t) * this.secondDerivatives[segment + 1] + CubicTerm(1.0 - t) * this.secondDerivatives[segment]) / 6.0;
			return (int)(linear + curve);
		}

		/// <summary>
		/// Without an ambient, property changes trigger no repaint.
		/// </summary>
		private void NotifyChanged()
		{
			if (ambient != null)
				ambient.Repaint(RepaintFlags.Recalc | RepaintFlags.Modified);
		}

		public override string ToString()
		{
			if (this.tooltip != null)
				return this.tooltip;

			return "Curve";
		}

		[EldevexDescription("Curve.Native")]
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		public bool Native
		{
			get
			{
				return this.native;
			}
			set
			{
				this.native = value;
				NotifyChanged();
			}
		}

		[NotifyParentProperty(true)]
		[EldevexDescription("Curve.Tension")]
		[DefaultValue(0.5f)]
		public float Tension
		{
			get
			{
				return this.tension;
			}
			set
			{
				this.tension = value;
				NotifyChanged();
			}
		}
	}
}
