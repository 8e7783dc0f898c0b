using DravoTec.WinForms.Internal;
using System;
using System.Drawing;

namespace DravoTec.WinForms {
	internal sealed partial class MarkerPainter : DravoTec.WinForms.Internal.PaintMarkBase{
		public override void PaintCurrentPointLabel(System.Drawing.Point A_0, bool A_1) {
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
			if (!m_attributesThis.pointLabels.visible) {
				return;
			}
			if(A_1) {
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
			// The current point is saved because A_1 steps back to the previous point. Every
			// return after this restores it.
			bb = m_currentPoint;
			if (A_1) {
				m_currentPoint -= m_pointSign;
			}
			bc = m_scaleInfo.m_data.Y[m_currentSeries, m_currentPoint];
			if (DataValues.IsHiddenValue(bc)) {
				m_currentPoint = bb;
				return;
			}
			be = m_labelOffset;
			// The angle is kept in tenths of a degree, e.g. 45 becomes 450.
			bf = m_attributesThis.pointLabels.angle * 10;
			bg = DravoTec.WinForms.Internal.DrawTextStyles.NoClipping;
			if (m_attributesThis.pointLabels.richText) {
				bg |= DravoTec.WinForms.Internal.DrawTextStyles.RichText;
			}
			// Values below the base get mirrored alignment and a negated X offset, so the label
			// sits on the opposite side. The mirrored DrawText is built once and cached.
			if (m_dValue < m_iniValue) {
				if (m_udtLabelsInvert == null) {
					bh = m_labelsAlignment;
					bi = m_labelsLineAlignment;
					// Which alignment flips depends on whether the label runs along the value
					// axis: horizontal charts with no rotation flip the horizontal alignment.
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
			// The offset is pushed out by the marker radius plus one pixel along the label angle,
			// so the text does not cover the marker. E.g. size 4 at angle 0 gives bk = -5.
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
				bl = m_axisY.GetValueFormat().FormatNumber(bc / (m_axisY.ScaleUnit));
			} else {
				bl = LabelDispatcher.GetInfoString(m_attributesThis.pointLabels.format, HitType.PointLabel, m_currentSeries, m_currentPoint, Internal.GetInfoStringFlag.None);
			}
			// A notification handler can replace the text, or suppress it by returning null.
			bl = GetPointLabelFromEvent(m_axisY, bl, m_currentSeries, m_currentPoint);
			be.Offset(m_labelOffsetUser.X, m_labelOffsetUser.Y);
			// Centered labels on bars drawn from a base are moved halfway between the marker and
			// the zero line, so they sit in the middle of the bar.
			if (!m_bConnected && (m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.UseIniValues) != 0 &&
				m_attributesThis.pointLabels.alignment == StringAlignment.Center &&
				m_attributesThis.pointLabels.lineAlignment == StringAlignment.Center) {
				bo = new DravoTec.WinForms.Internal.Point3D();
				bo.z = m_p3DMarker.z;
				if (m_scaleInfo.m_bHorizontal) {
					bo.y = m_p3DMarker.y;
					bo.x = m_xyZero;
					bn = m_engine3D.Project(ref bo);
					bn.X = (A_0.X + bn.X) / 2;
				} else {
					bo.x = m_p3DMarker.x;
					bo.y = m_xyZero;
					bn = m_engine3D.Project(ref bo);
					bn.Y = (A_0.Y + bn.Y) / 2;
				}
				A_0.X = bn.X;
				A_0.Y = bn.Y;
			}
			A_0.Y += be.Y;
			A_0.X += be.X;

			if (bl != null) {
				PaintPointLabel(bd, bl, A_0);
			}
			m_currentPoint = bb;
		}

		public override void PaintPointLabel(Internal.DrawText A_0, string A_1, System.Drawing.Point A_2) {
			System.Drawing.Rectangle ur;
			Point[] ut;
			int marg;
			// When m_labelOrganizer is set, it does the drawing instead and is given the marker margin.
			if (m_labelOrganizer != null) {
				if ((m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.Marker) != 0 && (m_attributesThis.markerShape != MarkerShape.None)) {
					marg = m_attributesThis.markerSize + 1;
				} else {
					marg = 0;
				}
				m_labelOrganizer.AddLabel(A_0, A_1, A_2, marg, m_labelFont, m_labelBackBrush, m_labelBorderPen);
				return;
			}
			object Uv;
			Uv = m_gx.CurrentObject;
			// CurrentObject is cleared while the label is drawn and restored afterwards, so the
			// label is not tagged as part of the current object.
			m_gx.CurrentObject = null;
			if (m_labelBackBrush != null || m_labelBorderPen != null) {
				ut = A_0.GetTextBounds(m_gx, m_labelFont, A_1, A_2, out ur);
				// Rotated text returns a polygon; otherwise ur, the plain bounding rectangle, is
				// used.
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
			A_0.DrawString(m_gx, m_labelFont, A_1, A_2);
			m_gx.CurrentObject = Uv;
		}

		public override string GetPointLabelFromEvent(Axis A_0, string A_1, int A_2, int A_3){
			if ((A_0.Style & AxisStyles.Notify) != 0) {
				PointLabelEventArgs udtEventArgs = new PointLabelEventArgs(A_1, A_2, A_3, A_0);
				LabelDispatcher.OnGetPointLabel(udtEventArgs);
				if (udtEventArgs.TextChanged) {
					A_1 = udtEventArgs.Text;
				}
				// Handled suppresses the label, even if the text was changed.
				if (udtEventArgs.Handled) {
					return null;
				}
			}
			return A_1;
		}
                    
        public override string GetAxisLabelFromEvent(Axis A_0, string A_1){
			if ((A_0.Style & AxisStyles.Notify) != 0) {
				AxisLabelEventArgs udtEventArgs = new AxisLabelEventArgs(A_0, A_1);
				LabelDispatcher.OnGetAxisLabel(udtEventArgs);
				if (udtEventArgs.TextChanged) {
					return udtEventArgs.Text;
				}
			}
			return A_1;
		}

		public override int GetMarkerPos(int A_0, int A_1, out double A_2){
			Axis udtAxis = m_axisX;
			if ((m_flags & Internal.PaintMarkFlags.UseXData)!=0) {
				A_2 = m_scaleInfo.m_data.X[A_0,A_1];
			} else if ((udtAxis.Style & AxisStyles.Inverted) != 0) {
				// On an inverted axis, the position is counted from ValidatedMax.
				A_2 = udtAxis.ValidatedMax + A_1 + 1;
				if ((m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.Centered) != 0) {
					A_2 = A_2 - .5;
				}
			} else {
				// Indexes map to axis units from ValidatedMin. Centered types add half a unit,
				// e.g. index 2 with min 1 gives 3.5.
				A_2 = A_1 + udtAxis.ValidatedMin;
				if ((m_dwTypeProp & DravoTec.WinForms.Internal.GalleryProp.Centered) != 0) {
					A_2 = A_2 + .5;
				}
			}
			return udtAxis.ValueToPixel(A_2);
		}

		private static void AddVerticalEdgeIntersection(ref DravoTec.WinForms.Internal.RECT A_0, ref DravoTec.WinForms.Internal.RECT A_1, ref System.Drawing.Point[] A_2, ref int A_3, int A_4){
			int ry;
			// At most two intersections are kept, one for entry and one for exit.
			if (A_3 >= 2) {
				return;
			}
			// A vertical segment has no single y at a given x, which would also divide by zero.
			if (A_0.right != A_0.left) {
				ry = A_0.top + PersistenceHelper.MulDiv(A_0.bottom - A_0.top, A_4 - A_0.left, A_0.right - A_0.left);
				if ((ry <= A_1.bottom) && (ry >= A_1.top)) {
					A_2[A_3++] = new System.Drawing.Point(A_4, ry);
				}
			}
		}

		private static void AddHorizontalEdgeIntersection(ref DravoTec.WinForms.Internal.RECT A_0, ref DravoTec.WinForms.Internal.RECT A_1, ref System.Drawing.Point[] A_2, ref int A_3, int A_4){
			int ux;
			if (A_3 >= 2) {
				return;
			}
			// A horizontal segment has no single x at a given y, which would also divide by zero.
			if (A_0.top != A_0.bottom) {
				ux = A_0.left + PersistenceHelper.MulDiv(A_0.right - A_0.left, A_4 - A_0.top, A_0.bottom - A_0.top);
				if (ux <= A_1.right) {
					if (ux >= A_1.left) {
						A_2[A_3++] = new System.Drawing.Point(ux, A_4);
					}
				}
			}
		}

		/// <summary>
		/// Clips the segment A_1 to rectangle A_0. A_2 and A_3 are sign factors for X and Y: both
		/// rectangles are multiplied by them first, so the min/max comparisons run in one
		/// orientation, and the resulting points are multiplied back at the end. Points are
		/// appended to A_8 starting at index A_9.
		/// </summary>
		private static void ClipSegmentToRect(ref DravoTec.WinForms.Internal.RECT A_0, ref DravoTec.WinForms.Internal.RECT A_1, int A_2, int A_3, bool A_4, bool A_5, DravoTec.WinForms.Internal.Outside A_6, DravoTec.WinForms.Internal.Outside A_7, ref System.Drawing.Point[] A_8, ref int A_9){
			int i;
			int y2, y3;
			DravoTec.WinForms.Internal.RECT udtr = new DravoTec.WinForms.Internal.RECT();
			DravoTec.WinForms.Internal.Outside ax;
			A_0.left = A_0.left * A_2;
			A_0.top = A_0.top * A_3;
			A_0.right = A_0.right * A_2;
			A_0.bottom = A_0.bottom * A_3;
			A_1.left = A_1.left * A_2;
			A_1.top = A_1.top * A_3;
			A_1.right = A_1.right * A_2;
			A_1.bottom = A_1.bottom * A_3;
			if (A_4) {
				ax = A_6 | A_7;
				// Both ends beyond the same horizontal side means the segment cannot cross the
				// rectangle, so no intersection is added.
				if ((ax & Internal.Outside.Horizontal) != 0 && (A_6 & Internal.Outside.Horizontal) == (A_7 & Internal.Outside.Horizontal)) {
					return;
				}
				// Both ends share the same outside flags and neither is above or below, so there
				// is no top or bottom edge to cross.
				if (A_6 == A_7 && (ax & Internal.Outside.Vertical) == 0) {
					return;
				}
				y2 = Math.Min(A_1.top, A_1.bottom);
				y3 = Math.Max(A_1.top, A_1.bottom);
				udtr.left = Math.Max(A_0.left, Math.Min(A_1.left, A_1.right));
				udtr.top = Math.Max(A_0.top, y2);
				// The +1 keeps a zero-width overlap (a vertical segment) from counting as empty.
				udtr.right = Math.Min(A_0.right, Math.Max(A_1.left, A_1.right)) + 1;
				udtr.bottom = Math.Min(A_0.bottom, y3) + 1;
				if (!udtr.IsEmpty()) {
					if ((ax & Internal.Outside.Up) != 0) {
						AddHorizontalEdgeIntersection(ref A_1, ref udtr, ref A_8, ref A_9, A_0.top);
					}
					if ((ax & Internal.Outside.Down) != 0) {
						AddHorizontalEdgeIntersection(ref A_1, ref udtr, ref A_8, ref A_9, A_0.bottom);
					}
				}
				// For the left and right edges, the y range is widened to the whole segment when
				// an end is above or below, so a crossing is not missed because the box was
				// already trimmed to the plot.
				if (A_5) {
					if ((ax & Internal.Outside.Vertical) != 0) {
						udtr.top = y2;
						udtr.bottom = y3 + 1;
					}
					if ((ax & Internal.Outside.Left) != 0) {
						AddVerticalEdgeIntersection(ref A_1, ref udtr, ref A_8, ref A_9, A_0.left);
					}
					if ((ax & Internal.Outside.Right) != 0) {
						AddVerticalEdgeIntersection(ref A_1, ref udtr, ref A_8, ref A_9, A_0.right);
					}
				}
			}
			// Two crossings are ordered by distance from the segment start, so the path runs start
			// to end.
			if (A_9 == 2 && Math.Abs(A_8[0].X - A_1.left) > Math.Abs(A_8[1].X - A_1.left)) {
				PersistenceHelper.Swap(ref A_8[0], ref A_8[1]);
			}
			// The segment end point is always appended last. It is clamped into the rectangle
			// below, along with the intersections.
			A_8[A_9].X = A_1.right;
			A_8[A_9].Y = A_1.bottom;
			A_9++;
			for (i = 0; i < A_9; i++) {
				if (A_8[i].X < A_0.left) {
					A_8[i].X = A_0.left;
				} else if (A_8[i].X > A_0.right) {
					A_8[i].X = A_0.right;
				}
				if (A_8[i].Y < A_0.top) {
					A_8[i].Y = A_0.top;
				} else if (A_8[i].Y > A_0.bottom) {
					A_8[i].Y = A_0.bottom;
				}
				A_8[i].X *= A_2;
				A_8[i].Y *= A_3;
			}
		}
		public override void GetPointPos(){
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
