/*
 * Draws the value label of the current chart point and works out marker positions and segment
 * clipping for the marker painter. PaintCurrentPointLabel checks visibility and clipping, reads
 * the point's Y value, and picks or builds a DrawText for normal or below-baseline values. It then
 * moves the anchor off the marker, builds the text, passes it through GetPointLabelFromEvent and
 * hands it to PaintPointLabel. PaintPointLabel either queues the label with m_labelOrganizer or
 * draws its background, border and text directly. GetMarkerPos turns a point into an X-axis pixel,
 * and ClipSegmentToRect uses the two edge-intersection helpers to clip a segment to a rectangle.
 */
using DravoTec.WinForms.Internal;
using System;
using System.Drawing;

namespace DravoTec.WinForms {
	internal sealed partial class MarkerPainter : DravoTec.WinForms.Internal.PaintMarkBase{
		public override void PaintCurrentPointLabel(System.Drawing.Point point, bool previous) {
			int bb;
			double bc;
			DravoTec.WinForms.Internal.DrawText bd;
			System.Drawing.Point be;
			int bf;
			DravoTec.WinForms.Internal.DrawTextStyles bg;
			System.Drawing.StringAlignment bh, bi;
			int bj, bk;
			string bl;
			System.Drawing.Point bn;
			DravoTec.WinForms.Internal.Point3D bo;
			// No label is drawn when labels are hidden, when the point in question is outside the
			// plot (the previous one when previous is true), or while m_bDetecting is set.
			if (!m_attributesThis.pointLabels.visible) {
				return;
			}
			if(previous) {
				if(m_clippedFlagsLast != Internal.Outside.None) {
					return;
				}
			} else {
				if(m_clippedFlags != Internal.Outside.None) {
					return;
				}
			}
			if (m_bDetecting) {
				return;
			}
			// The current point is saved because previous makes it step back to the previous point. Every
			// return after this restores it.
			bb = m_currentPoint;
			if (previous) {
				// Moving back by m_pointSign steps against the direction points are walked; for
				// example, sign 1 turns point 5 into 4.
				m_currentPoint -= m_pointSign;
			}
			bc = m_scaleInfo.m_data.Y[m_currentSeries, m_currentPoint];
			if (DataValues.IsHiddenValue(bc)) {
				m_currentPoint = bb;
				return;
			}
			be = m_labelOffset;
			// The angle is stored times ten. The DrawText receives that value, and the marker
			// offset below divides it by 10 again, so an angle of 45 becomes 450 and then back to
			// 45 degrees.
			bf = m_attributesThis.pointLabels.angle * 10;
			bg = DravoTec.WinForms.Internal.DrawTextStyles.NoClipping;
			if (m_attributesThis.pointLabels.richText) {
				bg |= DravoTec.WinForms.Internal.DrawTextStyles.RichText;
			}
			// Values below m_iniValue get their own DrawText with mirrored alignment, and the X
			// offset is negated. Each DrawText is built on first use and reused while it is
			// non-null.
			if (m_dValue < m_iniValue) {
				if (m_udtLabelsInvert == null) {
					bh = m_labelsAlignment;
					bi = m_labelsLineAlignment;
					// For a horizontal chart with angle 0, or a vertical chart with a nonzero
					// angle, the horizontal alignment is flipped; otherwise the line alignment is
					// flipped.
					if (m_scaleInfo.m_bHorizontal == (bf == 0)) {
						bh = FlipAlignment(bh);
					} else {
						bi = FlipAlignment(bi);
					}
					m_udtLabelsInvert = new Internal.DrawText(m_attributesThis.pointLabels.textColor,
						                           bh,
						                           bi,
						                           bg, bf);
				}
				bd = m_udtLabelsInvert;
				be.X = -be.X;
			} else {
				if (m_udtLabels == null) {
					m_udtLabels = new Internal.DrawText(m_attributesThis.pointLabels.textColor,
						                           m_labelsAlignment,
						                           m_labelsLineAlignment,
						                           bg, bf);
				}
				bd = m_udtLabels;
			}
			// With no organizer and a visible marker, the label is pushed markerSize + 1 along the
			// label angle. At angle 0 with size 5, bk is -6, so Near moves the anchor down 6 and
			// Far moves it up 6. At 90 degrees the shift goes along X instead, and Center leaves
			// the anchor unchanged.
			if(m_labelOrganizer == null && ((m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.Marker) != 0 && m_attributesThis.markerShape != MarkerShape.None)) {
				if (bf == 0) {
					bj = 0;
					bk = -(m_attributesThis.markerSize + 1);
				} else {
					double bp;
					bp = GeometryHelper.ToRadians(bf / 10d);
					bk = (int)(-System.Math.Cos(bp) * (m_attributesThis.markerSize + 1));
					bj = (int)(-System.Math.Sin(bp) * (m_attributesThis.markerSize + 1));
				}
				if (m_labelsLineAlignment == StringAlignment.Near) {
					be.Y -= bk;
					be.X -= bj;
				} else if (m_labelsLineAlignment == StringAlignment.Far) {
					be.Y += bk;
					be.X += bj;
				}
			}

			if (m_attributesThis.pointLabels.format == null) {
				// Without a format string, the value divided by the axis ScaleUnit is formatted
				// with the Y axis number format.
				bl = m_axisY.GetValueFormat().FormatNumber(bc / (m_axisY.ScaleUnit));
			} else {
				bl = LabelDispatcher.GetInfoString(m_attributesThis.pointLabels.format, HitType.PointLabel, m_currentSeries, m_currentPoint, Internal.GetInfoStringFlag.None);
			}
			// A null result from the event means no label is drawn, but the point index is still
			// restored below.
			bl = GetPointLabelFromEvent(m_axisY, bl, m_currentSeries, m_currentPoint);
			be.Offset(m_labelOffsetUser.X, m_labelOffsetUser.Y);
			// For unconnected galleries that use ini values with fully centered labels, the anchor
			// moves halfway between the point and the projected baseline m_xyZero at the same
			// depth. For example, point X 200 and baseline X 100 give X 150; the other coordinate
			// comes from the projection.
			if (!m_bConnected && (m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.UseIniValues) != 0 &&
				m_attributesThis.pointLabels.alignment == StringAlignment.Center &&
				m_attributesThis.pointLabels.lineAlignment == StringAlignment.Center) {
				bo = new DravoTec.WinForms.Internal.Point3D();
				bo.z = m_p3DMarker.z;
				if (m_scaleInfo.m_bHorizontal) {
					bo.y = m_p3DMarker.y;
					bo.x = m_xyZero;
					bn = m_engine3D.Project(ref bo);
					bn.X = (point.X + bn.X) / 2;
				} else {
					bo.x = m_p3DMarker.x;
					bo.y = m_xyZero;
					bn = m_engine3D.Project(ref bo);
					bn.Y = (point.Y + bn.Y) / 2;
				}
				point.X = bn.X;
				point.Y = bn.Y;
			}
			// The offsets are added last, so they also apply to the halfway anchor.
			point.Y += be.Y;
			point.X += be.X;

			if (bl != null) {
				PaintPointLabel(bd, bl, point);
			}
			m_currentPoint = bb;
		}

		public override void PaintPointLabel(Internal.DrawText drawText, string text, System.Drawing.Point point) {
			System.Drawing.Rectangle ur;
			Point[] ut;
			int marg;
			// When m_labelOrganizer is set, it does the drawing instead and is given the marker margin.
			if (m_labelOrganizer != null) {
				// The margin is the same markerSize + 1 that PaintCurrentPointLabel uses when a
				// marker is drawn, and 0 otherwise.
				if ((m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.Marker) != 0 && (m_attributesThis.markerShape != MarkerShape.None)) {
					marg = m_attributesThis.markerSize + 1;
				} else {
					marg = 0;
				}
				m_labelOrganizer.AddLabel(drawText, text, point, marg, m_labelFont, m_labelBackBrush, m_labelBorderPen);
				return;
			}
			object Uv;
			// CurrentObject stays null while the label is drawn and gets its earlier value back
			// afterwards.
			Uv = m_gx.CurrentObject;
			m_gx.CurrentObject = null;
			if (m_labelBackBrush != null || m_labelBorderPen != null) {
				// When GetTextBounds returns a polygon, that polygon is filled and outlined; when
				// it returns null, the out rectangle ur is used instead.
				ut = drawText.GetTextBounds(m_gx, m_labelFont, text, point, out ur);
				if (ut != null) {
					if (m_labelBackBrush != null) {
						m_gx.FillPolygon(m_labelBackBrush, ut);
					}
					if (m_labelBorderPen != null) {
						m_gx.DrawPolygon(m_labelBorderPen, ut);
					}
				} else {
					if (m_labelBackBrush != null) {
						m_gx.FillRectangle(m_labelBackBrush, ur);
					}
					if (m_labelBorderPen != null) {
						m_gx.DrawRectangle(m_labelBorderPen, ur);
					}
				}
			}
			// The text is drawn after the background and border so it sits on top.
			drawText.DrawString(m_gx, m_labelFont, text, point);
			m_gx.CurrentObject = Uv;
		}

		public override string GetPointLabelFromEvent(Axis axis, string text, int series, int point){
			// Only axes with the Notify style raise the event. A changed text is taken even when
			// Handled is set, but Handled makes the result null, so the caller skips the label.
			if ((axis.Style & AxisStyles.Notify) != 0) {
				PointLabelEventArgs udtEventArgs = new PointLabelEventArgs(text, series, point, axis);
				LabelDispatcher.OnGetPointLabel(udtEventArgs);
				if (udtEventArgs.TextChanged) {
					text = udtEventArgs.Text;
				}
				if (udtEventArgs.Handled) {
					return null;
				}
			}
			return text;
		}
                    
        public override string GetAxisLabelFromEvent(Axis axis, string text){
			if ((axis.Style & AxisStyles.Notify) != 0) {
				// Axis labels ignore Handled; only a text change replaces the result.
				AxisLabelEventArgs udtEventArgs = new AxisLabelEventArgs(axis, text);
				LabelDispatcher.OnGetAxisLabel(udtEventArgs);
				if (udtEventArgs.TextChanged) {
					return udtEventArgs.Text;
				}
			}
			return text;
		}

		public override int GetMarkerPos(int series, int point, out double value){
			Axis udtAxis = m_axisX;
			// With X data, the point's own X value is used. Otherwise the index is counted from
			// ValidatedMin, for example min 0 and point 3 give 3, or 3.5 when centered. On an
			// inverted axis it is ValidatedMax + point + 1, minus 0.5 when centered.
			if ((m_flags & Internal.PaintMarkFlags.UseXData)!=0) {
				value = m_scaleInfo.m_data.X[series,point];
			} else if ((udtAxis.Style & AxisStyles.Inverted) != 0) {
				value = udtAxis.ValidatedMax + point + 1;
				if ((m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.Centered) != 0) {
					value = value - .5;
				}
			} else {
				value = point + udtAxis.ValidatedMin;
				if ((m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.Centered) != 0) {
					value = value + .5;
				}
			}
			return udtAxis.ValueToPixel(value);
		}

		private static void AddVerticalEdgeIntersection(ref DravoTec.WinForms.Internal.RECT segment, ref DravoTec.WinForms.Internal.RECT bounds, ref System.Drawing.Point[] points, ref int count, int x){
			int ry;
			// At most two crossings are collected; once two exist, further calls add nothing.
			if (count >= 2) {
				return;
			}
			// The crossing Y is top + (bottom - top)(x - left)/(right - left), so segment
			// (0,0)-(10,20) at x 5 gives 10. A segment with equal left and right is skipped, which
			// avoids a zero divisor.
			if (segment.right != segment.left) {
				ry = segment.top + PersistenceHelper.MulDiv(segment.bottom - segment.top, x - segment.left, segment.right - segment.left);
				if ((ry <= bounds.bottom) && (ry >= bounds.top)) {
					points[count++] = new System.Drawing.Point(x, ry);
				}
			}
		}

		private static void AddHorizontalEdgeIntersection(ref DravoTec.WinForms.Internal.RECT segment, ref DravoTec.WinForms.Internal.RECT bounds, ref System.Drawing.Point[] points, ref int count, int y){
			int ux;
			if (count >= 2) {
				return;
			}
			// Works like the vertical-edge case with the axes swapped: segment (0,0)-(10,20) at y
			// 10 gives x 5. A point is added only within bounds' left to right.
			if (segment.top != segment.bottom) {
				ux = segment.left + PersistenceHelper.MulDiv(segment.right - segment.left, y - segment.top, segment.bottom - segment.top);
				if (ux <= bounds.right) {
					if (ux >= bounds.left) {
						points[count++] = new System.Drawing.Point(ux, y);
					}
				}
			}
		}

		/// <summary>
		/// Clips the segment segment to rectangle rect. signX and signY are sign factors for X and Y: both
		/// rectangles are multiplied by them first, so the min/max comparisons run in one
		/// orientation, and the resulting points are multiplied back at the end. Points are
		/// appended to points starting at index count.
		/// </summary>
		private static void ClipSegmentToRect(ref DravoTec.WinForms.Internal.RECT rect, ref DravoTec.WinForms.Internal.RECT segment, int signX, int signY, bool connect, bool useXData, DravoTec.WinForms.Internal.Outside startOutside, DravoTec.WinForms.Internal.Outside endOutside, ref System.Drawing.Point[] points, ref int count){
			int i;
			int y2, y3;
			DravoTec.WinForms.Internal.RECT udtr = new DravoTec.WinForms.Internal.RECT();
			DravoTec.WinForms.Internal.Outside ax;
			rect.left = rect.left * signX;
			rect.top = rect.top * signY;
			rect.right = rect.right * signX;
			rect.bottom = rect.bottom * signY;
			segment.left = segment.left * signX;
			segment.top = segment.top * signY;
			segment.right = segment.right * signX;
			segment.bottom = segment.bottom * signY;
			if (connect) {
				ax = startOutside | endOutside;
				// Both ends outside on the same horizontal side means nothing crosses, so the
				// method returns without adding points.
				if ((ax & Internal.Outside.Horizontal) != 0 && (startOutside & Internal.Outside.Horizontal) == (endOutside & Internal.Outside.Horizontal)) {
					return;
				}
				// The method also returns when both ends have identical flags and neither is
				// vertically outside.
				if (startOutside == endOutside && (ax & Internal.Outside.Vertical) == 0) {
					return;
				}
				y2 = Math.Min(segment.top, segment.bottom);
				y3 = Math.Max(segment.top, segment.bottom);
				// udtr is the overlap of rect with the segment's bounding box, widened by one on
				// the right and bottom. Top and bottom crossings are added only when this overlap
				// is non-empty.
				udtr.left = Math.Max(rect.left, Math.Min(segment.left, segment.right));
				udtr.top = Math.Max(rect.top, y2);
				udtr.right = Math.Min(rect.right, Math.Max(segment.left, segment.right)) + 1;
				udtr.bottom = Math.Min(rect.bottom, y3) + 1;
				if (!udtr.IsEmpty()) {
					if ((ax & Internal.Outside.Up) != 0) {
						AddHorizontalEdgeIntersection(ref segment, ref udtr, ref points, ref count, rect.top);
					}
					if ((ax & Internal.Outside.Down) != 0) {
						AddHorizontalEdgeIntersection(ref segment, ref udtr, ref points, ref count, rect.bottom);
					}
				}
				// Left and right crossings are added only with X data. When either end is
				// vertically outside, udtr takes the segment's full Y range so those crossings are
				// not rejected.
				if (useXData) {
					if ((ax & Internal.Outside.Vertical) != 0) {
						udtr.top = y2;
						udtr.bottom = y3 + 1;
					}
					if ((ax & Internal.Outside.Left) != 0) {
						AddVerticalEdgeIntersection(ref segment, ref udtr, ref points, ref count, rect.left);
					}
					if ((ax & Internal.Outside.Right) != 0) {
						AddVerticalEdgeIntersection(ref segment, ref udtr, ref points, ref count, rect.right);
					}
				}
			}
			// The two crossings are ordered so that the one nearer the segment start's X comes
			// first.
			if (count == 2 && Math.Abs(points[0].X - segment.left) > Math.Abs(points[1].X - segment.left)) {
				PersistenceHelper.Swap(ref points[0], ref points[1]);
			}
			// The segment end is appended after any crossings, so points needs a free slot at
			// index count. Every point is then clamped into rect (for example, X 104 with right
			// 100 becomes 100) and multiplied back by the signs.
			points[count].X = segment.right;
			points[count].Y = segment.bottom;
			count++;
			for (i = 0; i < count; i++) {
				if (points[i].X < rect.left) {
					points[i].X = rect.left;
				} else if (points[i].X > rect.right) {
					points[i].X = rect.right;
				}
				if (points[i].Y < rect.top) {
					points[i].Y = rect.top;
				} else if (points[i].Y > rect.bottom) {
					points[i].Y = rect.bottom;
				}
				points[i].X *= signX;
				points[i].Y *= signY;
			}
		}
		public override void GetPointPos(){
			// A horizontal chart puts the value on x and the index on y; otherwise the two are
			// swapped. z is left unchanged.
			if (m_scaleInfo.m_bHorizontal) {
				m_p3DMarker.x = m_xyValue;
				m_p3DMarker.y = m_xyIndex;
			} else {
				m_p3DMarker.x = m_xyIndex;
				m_p3DMarker.y = m_xyValue;
			}
		}
	}
}
