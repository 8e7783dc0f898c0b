/*
 * Sets up and runs the per-point state of a marker painting pass, and decides how highlighting and
 * dimming change each point's look. InitializeRange comes first: it starts the 3D engine paint,
 * clones the chart attributes, and fixes the series and point ranges and the direction of travel.
 * BeginLoop then prepares each series/point pair from that shared state: stack flags, marker
 * thinning, pixel positions and hidden-point handling. DimOrHighlight and ApplyHighlight change
 * the cloned attributes for one point. ReleaseResources ends the 3D paint and disposes the drawing
 * objects the pass created.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	sealed internal partial class MarkerPainter : PaintMarkBase
	{
		#region Methods
		/// <summary>
		/// Returns whether anything is to be painted. With axis false, the full mark range is used
		/// and the method returns true before any later setup runs. With axis true, it returns
		/// false when there are no marks or no visible series.
		/// </summary>
		public bool InitializeRange ( bool axis )
		{
			int nValues;
			AttributesBase attributes;
			if (m_engine3D != null)
			{
				m_engine3D.BeginPaint ();
			}
			// Per-point changes such as dimming go to this clone, so ChartAttributes is left as it
			// was; m_seriesBaseAttributes points at the same clone.
			m_attributesThis = attributes = ChartAttributes.Clone ();
			m_seriesBaseAttributes = attributes;
			// With highlighting on, colour is treated as varying per point, so each point's colour
			// is worked out again.
			if ( m_modeHighlight != 0 )
				m_pointVaryingFlags |= MultiFlag.Color;

			this.ApplyGalleryProp ( ChartAttributes.typeProp );
			m_bAxis = axis;
			m_rcChart = (Rectangle)m_scaleInfo.m_rcChart;
			m_rcThisPane = m_rcChart;
			m_bFirst = true;
			m_previousSeries = m_previousPoint = -1;
			if ( !axis )
			{
				m_firstSeries = m_scaleInfo.m_firstSeries;
				m_lastSeries = m_scaleInfo.m_lastSeries;
				m_firstPoint = 0;
				m_lastPoint = m_scaleInfo.m_nNumMark - 1;
				m_pointSign = 1;
				m_seriesSign = 1;
				return true;
			}
			else if ( m_scaleInfo.m_nNumMark == 0 || m_scaleInfo.m_visibleSeriesCount == 0)
			{
				return false;
			}
			else
			{
				// nValues is the number of points left after scrolling, capped at m_nNumMark. For
				// example, with 100 points, scroll 90, 20 marks and no inversion, it is min(20,
				// 10) = 10.
				nValues = Math.Min(m_scaleInfo.m_nNumMark, PaintedChart.AxisX.Inverted ? m_scaleInfo.m_pointCount + m_scaleInfo.m_nScrollPos : m_scaleInfo.m_pointCount - m_scaleInfo.m_nScrollPos);
				m_firstSeries = m_scaleInfo.m_firstSeries;
				m_lastSeries = m_scaleInfo.m_lastSeries;
				// The range is clamped to the visible count and then shifted by the scroll
				// position. With first 0, last 19, nValues 10 and scroll 90, it becomes 90..99.
				m_firstPoint = Math.Min(m_scaleInfo.m_firstPoint, nValues - 1) + m_scaleInfo.m_nScrollPos;
				m_lastPoint = Math.Min(m_scaleInfo.m_lastPoint, nValues - 1) + m_scaleInfo.m_nScrollPos;

				if ( m_fullPaint )
				{
					nValues = m_scaleInfo.m_pointCount;
					m_firstPoint = 0;
					m_lastPoint = nValues - 1;
				}
				
				// On an inverted X axis, the range moves up by the number of points outside the
				// window, pointCount - nValues.
				if (PaintedChart.AxisX.Inverted)
				{
					m_firstPoint += m_scaleInfo.m_pointCount - nValues;
					m_lastPoint += m_scaleInfo.m_pointCount - nValues;
				}
			}

			m_pointSign = m_scaleInfo.m_pointSign;
			m_seriesSign = m_scaleInfo.m_seriesSign;

			// In detecting mode the point order is reversed. The series order is also reversed,
			// but only for unstacked charts that are not multi-stacked.
			if (m_bDetecting)
			{
				PersistenceHelper.Swap ( ref m_firstPoint, ref m_lastPoint );
				m_pointSign = -m_pointSign;
				if ( attributes.stacked == Stacked.No )
				{
					if ( !m_scaleInfo.m_multiStacked )
					{
						m_seriesSign = -m_seriesSign;
						PersistenceHelper.Swap ( ref m_firstSeries, ref m_lastSeries );
					}
				}
			}

			// Cluster and side indexes start at whichever end the series walk begins: 0 going
			// forward, and depth-1 or sideBySide-1 going backward.
			if (m_seriesSign > 0)
			{
				m_nCluster = 0;
				m_nSide = 0;
			}
			else
			{
				m_nCluster = m_nDepth - 1;
				m_nSide = m_nSideBySide - 1;
			}
			m_nThisCluster = GetReqSeries(m_firstSeries);
			
			// compute the cluster and the side by side index for each pane
			if (m_panePositions != null)
			{
				// Each pane gets the same start rule, using that pane's own depth and side-by-side
				// counts.
				for (int i = 0; i < m_panePositions.Length; i++)
				{
					m_panePositions[i].depth = m_seriesSign > 0 ? 0 : m_scaleInfo.m_paneInfo[i].depth - 1;
					m_panePositions[i].sideBySide = m_seriesSign > 0 ? 0 : m_scaleInfo.m_paneInfo[i].sideBySide - 1;
				}
			}
			

			m_currentSeries = m_firstSeries;
			m_currentPoint = m_firstPoint;
			m_xyIndex = m_xyValue = -1;
			m_brushClipped = new SolidBrush ( Color.Gray );
			// This is the visible points times the visible series; when it is zero, the method
			// returns false.
			m_nValues = nValues * m_scaleInfo.m_visibleSeriesCount;
			m_minYPix = m_scaleInfo.m_minYPix;
			m_maxYPix = m_scaleInfo.m_maxYPix;
			m_minXPix = m_scaleInfo.m_minXPix;
			m_maxXPix = m_scaleInfo.m_maxXPix;
			// The organizer is kept, with its labels reset, only when it is enabled; otherwise it
			// is set to null so later code skips it.
			if ( PaintedChart.AllSeries.PointLabels.Visible )
			{
				m_labelOrganizer = PaintedChart.AllSeries.PointLabelOrganizer;
				if ( m_labelOrganizer.Enabled )
					m_labelOrganizer.ResetLabels ();
				else
					m_labelOrganizer = null;
			}

			// The cached last-used line, colours and pattern are reset so the pass starts from a
			// known state.
			m_lastLine = new LineInfo ();
			m_lastColor = Color.Empty;
			m_lastAlternateColor = Color.Empty;
			m_lastPattern = HatchStyle.Horizontal;
			return m_nValues > 0;
		}

		/// <summary>
		/// Each object is disposed and its field set to null, so a repeated call skips it. The 3D
		/// paint begun in InitializeRange is ended here.
		/// </summary>
		public void ReleaseResources ()
		{
			if ( m_brushClipped != null )
			{
				m_brushClipped.Dispose ();
				m_brushClipped = null;
			}
			// In detecting mode, the fill brush, pens, marker font and label objects are not
			// disposed.
			if ( !m_bDetecting )
			{
				if (m_brushFill != null)
				{
					m_brushFill.Dispose ();
					m_brushFill = null;
				}
				if ( m_markerFont != null )
				{
					m_markerFont.Dispose ();
					m_markerFont = null;
				}
				if ( m_penBorder != null )
				{
					m_penBorder.Dispose ();
					m_penBorder = null;
				}
				if ( m_penMarker != null )
				{
					m_penMarker.Dispose ();
					m_penMarker = null;
				}
				if ( m_udtLabels != null )
				{
					m_udtLabels.Dispose ();
					m_udtLabels = null;
				}
				if ( m_udtLabelsInvert != null )
				{
					m_udtLabelsInvert.Dispose ();
					m_udtLabelsInvert = null;
				}
			}
			if (m_bitmapDetect != null)
			{
				m_bitmapDetect.Dispose ();
				m_bitmapDetect = null;
			}
			if (m_gxUtil != null)
			{
				((IDisposable)m_gxUtil).Dispose ();
				m_gxUtil = null;
			}
			if (m_engine3D != null)
			{
				m_engine3D.EndPaint ();
			}
			if (m_labelBackBrush != null)
			{
				m_labelBackBrush.Dispose ();
				m_labelBackBrush = null;
			}
			if (m_labelBorderPen != null)
			{
				m_labelBorderPen.Dispose ();
				m_labelBorderPen = null;
			}
			if (m_labelOrganizer != null)
			{
				m_labelOrganizer.DisposeLabels ();
				m_labelOrganizer = null;
			}
		}

		public bool IsHighlightEnabled ()
		{
			return m_modeHighlight != HighlightModes.None;
		}

		/// <summary>
		/// Normal changes only the stored state. Highlighted applies the manager's attributes
		/// unless NoHighlightAttr is set. Dimmed changes colours only when the Dimmed mode bit is
		/// on.
		/// </summary>
		public override void ApplyHighlight(HighlightState state)
		{
			m_highlightState = state;
			if ( state == HighlightState.Highlighted )
			{
				if ( (m_flags & PaintMarkFlags.NoHighlightAttr) == 0 )
					m_highlightManager.ApplyHighlight( m_attributesThis );
			}
			else if ( ( m_modeHighlight & HighlightModes.Dimmed ) != 0 && state == HighlightState.Dimmed )
			{
				m_attributesThis.color = DimmedColor( m_attributesThis.color );
				m_attributesThis.alternateColor = DimmedColor( m_attributesThis.alternateColor );
				m_attributesThis.pointLabels.textColor = DimmedColor( m_attributesThis.pointLabels.textColor );
				m_attributesThis.pointLabels.backColor = DimmedColor( m_attributesThis.pointLabels.backColor );
				m_attributesThis.pointLabels.borderColor = DimmedColor( m_attributesThis.pointLabels.borderColor );

				// The dimmed properties are flagged in multiMask.
				m_attributesThis.multiMask |= 
					MultiFlag.BorderColor | MultiFlag.Color | 
					MultiFlag.PointLabelTextColor | MultiFlag.PointLabelBackColor |
					MultiFlag.PointLabelBorderColor;
			}
		}
		
		/// <summary>
		/// Returns true for any state other than Normal.
		/// </summary>
		public override bool DimOrHighlight(int series, int point, bool InBetween)
		{
			HighlightState state = GetHighlightState(series, point, InBetween);
			ApplyHighlight(state);
			return state != HighlightState.Normal;
		}

		/// <summary>
		/// Series codes: -1 means a point across series, -2 forces Highlighted and -3 forces
		/// Normal. Otherwise a negative point means the whole series. HighlightMarker is shared, so
		/// any field not written here keeps its value from earlier calls.
		/// </summary>
		private HighlightState GetHighlightState(int series, int point, bool InBetween)
		{
			HighlightType type;

			switch (series)
			{
				case -1:
					type = HighlightType.Point;
					HighlightMarker.Point = point;
					break;
				case -3:
					return HighlightState.Normal;
				case -2:
					return HighlightState.Highlighted;
				default:
					if (point < 0)
					{
						type = HighlightType.Series;
						HighlightMarker.Series = series;
					}
					else
					{
						type = HighlightType.SeriesPoint;
						HighlightMarker.Series = series;
						HighlightMarker.Point = point;
						HighlightMarker.InBetween = InBetween;
					}
					break;
			}

			return m_highlightManager.GetState( type, HighlightMarker );
		}

		public Color GetHighlightedColor ( Color color, HighlightState state )
		{
			// Both Dimmed and Never states are dimmed, and only when the Dimmed mode bit is on.
			if ( ( m_modeHighlight & HighlightModes.Dimmed ) != 0 && ( state == HighlightState.Dimmed || state == HighlightState.Never ) )
				color = DimmedColor ( color );
			return color;
		}
		
		public override Color DimmedColor ( Color baseColor )
		{
			GalleryProp flag;
			Color color;

			// An empty colour is returned unchanged.
			if ( baseColor.IsEmpty ) return baseColor;

			flag = ChartAttributes.typeProp;

			// The first argument is 96 for one-series galleries and 32 otherwise. When the gallery
			// allows transparency, this result is returned as it is.
			color = PersistenceHelper.MakeColor ( ( flag & GalleryProp.OneSeries ) != 0 ? 96 : 32, baseColor );

			if ( ( flag & GalleryProp.NoTransparency ) == 0 )
				return color;

			//Color transparency replacement algorithm: create an offscreen bitmap, draw the transparent color on the bitmap and retrieve the unblended solid color.
			if ( m_bitmapDetect == null )
			{
				// The 1x1 bitmap and its GraphicsEx are made once and reused until
				// ReleaseResources disposes them. The 4x4 fill below covers the single pixel.
				m_bitmapDetect = new Bitmap ( 1, 1 );
				Graphics g = Graphics.FromImage ( m_bitmapDetect );
				m_gxUtil = new GraphicsEx ( g );
			}

			// The pixel is reset to white before each fill, so earlier results do not carry over
			// into the blend.
			m_bitmapDetect.SetPixel ( 0, 0, Color.White );
			var brush = new SolidBrush ( color );
			m_gxUtil.FillRectangle ( brush, 0, 0, 4, 4 );
			brush.Dispose ();
			color = m_bitmapDetect.GetPixel ( 0, 0 );
			return color;

		}

		public override AttributesBase GetAttributes ()
		{
			return ChartAttributes;
		}
		#endregion

		#region Overridden methods
		/// <summary>
		/// Prepares the current series/point pair. It is called per point after InitializeRange.
		/// </summary>
		public override void BeginLoop ()
		{
			bool bCond;

			m_dwMultiMask = m_pointVaryingFlags;
			m_changedFlags = 0;

			int series = m_currentSeries;
			// Series-level setup runs only when the series has changed: clip flags, hidden count,
			// pane accumulators and stack position.
			if ( m_currentSeries != m_previousSeries )
			{
				m_clippedFlagsLast = m_clippedFlags = 0;
				m_hiddenCount = 0;
				int axis = m_axisY.Pane.Index;
				series = SelectSeries ( m_currentSeries );
				this.InitPaneAccumulators ( axis );
				m_flags &= ~( PaintMarkFlags.FirstStack | PaintMarkFlags.LastStack | PaintMarkFlags.MiddleStack );
				if ( IsMulti ( MultiFlag.Stacked | MultiFlag.Gallery ) )
					m_flags |= ( PaintMarkFlags ) m_scaleInfo.m_stackFlags [ m_currentSeries ];
				else if ( m_attributesThis.stacked != Stacked.No )
				{
					// Without per-series stack data, the stack position comes from the range ends.
					// A single series is both first and last.
					if ( m_currentSeries == m_firstSeries )
						m_flags |= PaintMarkFlags.FirstStack;
					if ( m_currentSeries == m_lastSeries )
						m_flags |= PaintMarkFlags.LastStack;
					if ( m_currentSeries != m_firstSeries && m_currentSeries != m_lastSeries )
						m_flags |= PaintMarkFlags.MiddleStack;
				}
			}
			// A connected series selects the previous point when walking forward. At the first
			// point it selects only when highlighting is on.
			if ( !m_bConnected || m_currentPoint != m_firstPoint )
				SelectPoint ( series, m_bConnected && m_pointSign > 0 ? m_currentPoint - 1 : m_currentPoint, true );
			else if ( ( m_modeHighlight & HighlightModes.On ) != 0 )
				SelectPoint ( series, m_currentPoint, true );

			m_nOriginalMarkerShape = m_attributesThis.markerShape;
			int j = m_currentPoint;
			int step;
			// For markerStep 3, connected points with markers are 0, 3, 6 and unconnected ones are
			// 2, 5, 8. For -3, j = point+2, giving connected points 1, 4, 7 and unconnected ones
			// 0, 3, 6.
			if ( m_attributesThis.markerStep >= 0 )
			{
				step = Math.Max ( m_attributesThis.markerStep, ( short ) 1 );
			}
			else
			{
				int bias = -m_attributesThis.markerStep;
				step = bias;
				j += bias - 1;
			}

			if ( m_bConnected )
			{
				// Clipped connected points also lose their marker; the original shape is saved in
				// m_nOriginalMarkerShape.
				if ( m_clippedFlags != 0 || j % step != 0 )
				{
					// don't draw a marker for this point
					m_attributesThis.markerShape = MarkerShape.None;
				}
			}
			else if ( ( j + 1 ) % step != 0 )
			{
				m_attributesThis.markerShape = MarkerShape.None;
			}
			m_bPaint = true;

			// Without an axis, only the stacked value is computed and pixel positions are skipped.
			if ( !m_bAxis )
			{
				this.ComputeStackedValue ();
				return;
			}

			m_xyDist = m_scaleInfo.m_xyDist;
			if ( m_bAutoAxisX )
			{
				// Leftover pixels are spread one at a time. With PixelsPerUnit 10.4, point 2 and
				// xyDist 10: (int)20.8+10 = 30, while (int)(31.2+0.5) = 31; they differ, so xyDist
				// becomes 11.
				if ( m_scaleInfo.m_nRemainder != 0 )
				{
					bCond = ( ( ( int ) ( ( double ) ( m_currentPoint * PaintedChart.AxisX.PixelsPerUnit ) ) + m_xyDist ) != ( int ) ( ( ( double ) ( ( m_currentPoint + 1 ) * PaintedChart.AxisX.PixelsPerUnit ) ) + 0.5 ) );
				}
				else
				{
					bCond = false;
				}
				if ( bCond ) m_xyDist++;
			}
			else
			{
				m_xyDist = m_axisX.GetDistance ( m_xyDist, m_currentPoint );
			}
			// Volume is a percentage of the slot, using integer division: 11 at volume 50 gives 5.
			m_xyWidth = m_xyDist * m_attributesThis.volume / 100;
			// Point totals are computed once per point and shared by every series at that point.
			// They are divided by 100 when the Y labels are not in percentage format.
			if ( m_currentPoint != m_previousPoint )
			{
				m_dAcumMin = m_dAcumMax = 0.0;
				if ( ( m_nAccumulate & ACCUMFLAG.PerValue ) != 0 )
				{
					m_dTotalValue = m_scaleInfo.m_data.GetPointTotal ( m_currentPoint, out m_dTotalValueP, out m_dTotalValueN );
					if ( ( m_nAccumulate & ACCUMFLAG.ReplacePercentage ) != 0 )
					{
						if ( !ChartAttributes.axisY.LabelsFormat.IsPercentage )
						{
							m_dTotalValue = m_dTotalValue / 100.0;
						}
					}
				}
			}
			this.ComputeStackedValue ();
			m_xyZero = m_axisY.ValueToPixel ( m_scaleInfo, m_iniValue );
			m_xyIndex = GetMarkerPos ( m_currentSeries, m_currentPoint, out m_dXValue );

			// The count drops by one each point, and painting waits until it reaches zero. For a
			// connected series without interpolation, a hidden point 5 sets it to 2, so points 5
			// and 6 are not painted and point 7 is; with interpolation, point 6 is painted.
			if ( m_hiddenCount != 0 )
			{
				m_hiddenCount--;
			}

			if ( m_scaleInfo.m_data.IsHidden ( m_currentSeries, m_currentPoint ) )
			{
				m_hidden = true;
				m_xyValue = m_minYPix;
				if ( m_bConnected && m_hiddenCount == 0 )
				{
					m_hiddenCount = m_scaleInfo.m_data.InterpolateHidden ? 1 : 2;
				}
				else
				{
					m_hiddenCount++;
				}
			}
			else
			{
				m_xyValue = m_axisY.ValueToPixel ( m_scaleInfo, m_dValue );
				m_hidden = false;
			}
			m_bPaint = m_bPaint && m_hiddenCount == 0; 
			// The marker's width is centred in its cluster slot. With zDist 20, zWidth 10 and
			// cluster 1, z = 20 + 5 = 25.
			m_p3DMarker.z = m_nCluster * m_zDist + ( m_zDist - m_zWidth ) / 2;
		}
		#endregion
	}
}
