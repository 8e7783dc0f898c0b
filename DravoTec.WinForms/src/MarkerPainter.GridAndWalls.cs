/*
 * Derives series accumulation and connection state from gallery flags, and draws grid lines, wall
 * lines and filled axis bands. DrawAxisLine maps a value to a pixel, drops it if it falls outside
 * the chart rectangle, and sends horizontal axes to DrawBackWallLine and others to DrawWallLine.
 * Both line painters walk the panes from m_scaleInfo, drawing flat lines through m_gx or, in 3D, a
 * line at one depth plus a depth edge through m_engine3D. FillAxisRange clamps a value band to the
 * axis scale before filling.
 */
#pragma warning disable 109

using System.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml.Serialization;

using DravoTec.WinForms.Adornments;

using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	internal sealed partial class MarkerPainter : PaintMarkBase
	{		
		/// <summary>
		/// Stores the flags, then builds m_nAccumulate: a base value from the stacked or percentage
		/// bits, with more flags ORed in per attribute.
		/// </summary>
		private void ApplyGalleryProp (GalleryProp GalPropFlag)
		{
			m_dwTypeProp = GalPropFlag;
			m_bConnected = ((m_dwTypeProp & GalleryProp.Connected) != 0);

			// CONNECTED MARKERS FLAG.
			m_connectedMarkers = m_bConnected ? ((m_dwTypeProp & GalleryProp.Marker) != 0) : false;

			// ACCUMULATE FLAGS.
			m_nAccumulate = (ACCUMFLAG) (((m_dwTypeProp & (GalleryProp.Stacked | GalleryProp.Percentage)) == 0) ? 0 : 1);

			// A 100% stack on this series or on all series switches accumulation to per-value with
			// percentage replacement.
			if ((m_attributesThis != null && m_attributesThis.stacked == Stacked.Stacked100) || m_attributesAll.stacked == Stacked.Stacked100)
			{
				m_nAccumulate |= ACCUMFLAG.PerValue | ACCUMFLAG.ReplacePercentage;
			}

			if ((m_dwTypeProp & GalleryProp.AcumSeries) != 0)
			{
				m_nAccumulate |= ACCUMFLAG.Accumulate | ACCUMFLAG.PerSeries;
			}

			// Pyramid and cone bars in normal stacking still accumulate per value.
			if (m_attributesThis != null && m_attributesThis.stacked == Stacked.Normal)
			{
				switch (m_attributesThis.barShape)
				{
					case BarShape.Pyramid :
					case BarShape.Cone : m_nAccumulate |= ACCUMFLAG.PerValue; break;
				}
			}

			// Keeps the highlight marker's connected state in step with the recomputed value.
			if (m_modeHighlight != 0)
			{
				m_highlightMarker.ConnectedMarkers = m_connectedMarkers;
			}
		}

		private void PaintGridFront (bool bAll, bool bBack)
		{
			// An axis is drawn in the back pass when it lacks GridFront and in the front pass when
			// it has it; bAll draws both regardless.
			if (bAll || (((m_axisY.Style & AxisStyles.GridFront) != 0) != bBack))
			{
				if (m_axisY.HasPositiveUpperBound ())
					DrawAxisLine(bBack, 0.0, m_axisY, m_scaleInfo.m_bHorizontal, m_axisX.Line, true, HighlightState.Always);
			}

			// The X axis line is drawn only when X data are in use.
			if (!m_scaleInfo.m_bUseXData)
				return;

			if (bAll || (((m_axisX.Style & AxisStyles.GridFront) != 0) != bBack))
			{
				if (m_axisX.HasPositiveUpperBound ())
					DrawAxisLine(bBack, 0.0, m_axisX, !m_scaleInfo.m_bHorizontal, m_axisY.Line, true, HighlightState.Always);
			}
		}

		public int DrawAxisLine(bool bxMajorOn, double dbValue, Axis pAxis, bool bHorzAxis, Line lineProps, bool bVisible, HighlightState hsHighlight)
		{
			Pen pen = CreatePenWithDimming(lineProps, hsHighlight);
			int pixelValue = pAxis.ValueToPixel(dbValue);
			// Returns the pixel, or -1 when it lies outside the chart, in which case nothing is
			// drawn.
			if (bHorzAxis)
			{
				if (pixelValue < m_scaleInfo.m_rcChart.left)
				{
					pixelValue = -1;
				}
				else if (pixelValue > m_scaleInfo.m_rcChart.right)
				{
					pixelValue = -1;
				}
				else if (bVisible)
				{
					DrawBackWallLine(pen, pixelValue, bxMajorOn);
				}
			}
			else
			{
				if (pixelValue < m_scaleInfo.m_rcChart.top)
				{
					pixelValue = -1;
				}
				else if (pixelValue > m_scaleInfo.m_rcChart.bottom)
				{
					pixelValue = -1;
				}
				else if (bVisible)
				{
					DrawWallLine(pen, pixelValue, bxMajorOn);
				}
			}
			pen.Dispose();
			return pixelValue;
		}
		
	    public void DrawWallLine(Pen pen, int y, bool on3DAxis)
		{
			// When m_x3DSig is negative the side is mirrored, so on3DAxis selects the left edge
			// instead of the right.
			bool bRightSide = (m_scaleInfo.m_x3DSig >= 0) ? on3DAxis : !on3DAxis;
			PaneCollection panes = m_scaleInfo.m_bHorizontal ? this.m_uc.Panes : null;

			foreach (Rectangle rect in new PaneEnumerator(panes, m_scaleInfo))
			{
				if (!IsFlag(AttributesFlags.Show3D))
				{
					m_gx.DrawLine(pen, rect.Left, y, rect.Right, y);
					continue;
				}

				int z;
				// Off-axis lines sit at the opposite depth: with m_zWall 0 and m_zMax 20 the line
				// is drawn at z 20.
				if (on3DAxis)
					z = m_scaleInfo.m_zWall;
				else
					z = (m_scaleInfo.m_zWall != 0) ? 0 : m_scaleInfo.m_zMax;
				m_engine3D.DrawLine(m_gx, pen, rect.Left, y, z, rect.Right - 1, y, z);

				// The second segment runs along the pane edge from depth 0 to m_zMax.
				int x = bRightSide ? rect.Right - 1 : rect.Left;
				m_engine3D.DrawLine(m_gx, pen, x, y, 0, x, y, m_scaleInfo.m_zMax);
			}
		}
		
		public void DrawBackWallLine(Pen pen, int x, bool on3DAxis)
		{
			// Without a floor the depth edge moves from bottom to top.
			bool bBottomSide = m_scaleInfo.HasFloor ? on3DAxis : !on3DAxis;
			PaneCollection panes = m_scaleInfo.m_bHorizontal ? null : this.m_uc.Panes;

			foreach (Rectangle rect in new PaneEnumerator(panes, m_scaleInfo))
			{
				if (!IsFlag(AttributesFlags.Show3D))
				{
					m_gx.DrawLine(pen, x, rect.Top, x, rect.Bottom);
					continue;
				}

				int z;
				if (on3DAxis)
					z = m_scaleInfo.m_zWall;
				else
					z = (m_scaleInfo.m_zWall != 0) ? 0 : m_scaleInfo.m_zMax;
				m_engine3D.DrawLine(m_gx, pen, x, rect.Bottom, z, x, rect.Top, z);

				int y = bBottomSide ? rect.Bottom : rect.Top;
				m_engine3D.DrawLine(m_gx, pen, x, y, 0, x, y, m_scaleInfo.m_zMax);
			}
		}
		
		public void FillAxisRange(Brush brush, Color color, double xStart, double xEnd, Axis axis)
		{
		    double uMinV;
			double uMaxV;
			axis.GetScaleBounds(out uMinV, out uMaxV, true);
			// Clamping to the scale bounds means a band of 5..15 on a 0..10 axis fills 5..10,
			// while a band wholly outside collapses to equal ends and draws nothing.
			xStart = PersistenceHelper.Clamp(xStart, uMinV, uMaxV);
			xEnd = PersistenceHelper.Clamp(xEnd, uMinV, uMaxV);
			if (xStart == xEnd)
			{
				return;
			}

		    m_engine3D.SelectColor(m_gx, brush, color, BorderEffect.None);
		    int x0 = axis.ValueToPixel(xEnd);
		    int x = axis.ValueToPixel(xStart) - 1;

			if (axis.IsHorizontal (m_scaleInfo))
			{
				DrawWallFaces(brush, x0, x);
			}
			else
			{
				PaintWallSurfaces(brush, x0, x);
			}
		}		
		
		private void PaintWallSurfaces(Brush pKBrush, int y0, int y)
		{
			// points is a quad at wall depth between y0 and y, inset one pixel in each pane; plane
			// is the side wall at m_xWall spanning depth 0 to m_zMax, filled only in 3D.
			Point3D[] points = new Point3D[4];
			Point3D[] plane = new Point3D[4];
			points[0].z = points[1].z = points[2].z = points[3].z = m_scaleInfo.m_zWall;
			plane[0].x = plane[1].x = plane[2].x = plane[3].x = m_scaleInfo.m_xWall;
			plane[1].z = plane[2].z = 0;
			plane[0].z = plane[3].z = m_scaleInfo.m_zMax;
			plane[0].y = plane[1].y = points[0].y = points[1].y = y0;
			plane[2].y = plane[3].y = points[2].y = points[3].y = y;
			
			using (Pen pen = new Pen(pKBrush))
			{
				PaneCollection panes = m_scaleInfo.m_bHorizontal ? this.m_uc.Panes : null;
				foreach (Rectangle rect in new PaneEnumerator(panes, m_scaleInfo))
				{
					points[0].x = points[3].x = rect.Left + 1;
					points[1].x = points[2].x = rect.Right - 1;
				
					m_engine3D.Polygon3D(m_gx, points, 4, pKBrush, pen);
				}
			}

			if( IsFlag( AttributesFlags.Show3D) )
				m_engine3D.Plane(m_gx, plane, 4, pKBrush, null);
		}
	}
}
