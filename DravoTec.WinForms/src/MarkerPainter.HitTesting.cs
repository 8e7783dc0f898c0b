/*
 * Hit-tests a mouse position against the chart and returns the UI object under it, or null.
 * HitTestSeries finds which gallery tile holds the point, lays out that tile and asks the gallery
 * type for a hit. HitTestMarker first checks pane axes and any gallery-level handler, then steps
 * through every value with tolerance tests. Both methods fall back to HitTestElements for axes,
 * panes and titles. They rely on scale info, series attributes and 3D engine state that earlier
 * layout calls have set up.
 */
using DravoTec.WinForms.Internal;
using System.Drawing;

namespace DravoTec.WinForms {
	internal sealed partial class MarkerPainter : PaintMarkBase {
		#region get/test
		/// <summary>
		/// Titles are checked first, and only when detectSeries is false. In that case the method
		/// returns there and does no series work.
		/// </summary>
		private IUIObject HitTestSeries( bool detectSeries, int x, int y ) {
			IUIObject nh;
			if( ( nh = HitTestElements( detectSeries, x, y, false ) ) != null )
				return nh;

			if( detectSeries == false )
				return null;

			int seriesCount = m_scaleInfo.m_seriesCount;

			// Several visible series drawn as separate tiles are split into a grid, and the click
			// is mapped to one tile.
			if( m_scaleInfo.m_visibleSeriesCount > 1
				&& ( ( m_scaleInfo.m_dwTypeProp & GalleryProp.OneSeries ) != 0 || IsMulti( MultiFlag.Gallery ) ) ) {
				int a;
				int cWidth, cHeight, xNum, yNum, i, j;
				int nCurrentSeries;

				// The tile count is the visible series minus the depth plus one, and the row count
				// rounds up. For example, with 5 tiles and 3 columns, yNum = (5+2)/3 = 2.
				a = m_scaleInfo.m_visibleSeriesCount - m_scaleInfo.m_nDepth + 1;
				xNum = ComputeGridColumns();

				yNum = ( a + xNum - 1 ) / xNum;
				cWidth = ( m_scaleInfo.m_rcChart.right - m_scaleInfo.m_rcChart.left ) / xNum;
				cHeight = ( m_scaleInfo.m_rcChart.bottom - m_scaleInfo.m_rcChart.top ) / yNum;
				// Column i and row j of the click give the tile index in row-major order. For
				// example, the second row and third column with xNum 3 gives tile 5.
				i = ( x - m_scaleInfo.m_rcChart.left ) / cWidth;
				j = ( y - m_scaleInfo.m_rcChart.top ) / cHeight;
				nCurrentSeries = j * xNum + i;

				// With every series visible and one gallery, each tile covers a fixed block of
				// required series, so the owning series follows by multiplication.
				if( IsMulti( MultiFlag.Gallery ) == false && m_scaleInfo.m_visibleSeriesCount == seriesCount ) {
					m_currentSeries = nCurrentSeries * m_galleryAttributes.GetReqSeries();
				}
				else {
					// Walks the series in steps of each one's RequiredSeries, counting only
					// visible ones, until the count reaches the tile index. If the tile index is
					// too large, series ends at seriesCount.
					int visibleIndex = 0;
					int series = 0;
					while( series < seriesCount ) {
						SeriesAttributes attributes = m_chart.GetSeriesAttributes( series );
						if( attributes.Visible ) {
							if( visibleIndex >= nCurrentSeries )
								break;
							visibleIndex++;
						}
						series += attributes.RequiredSeries;
					}
					m_currentSeries = series;
				}

				m_firstSeries
				= m_lastSeries
				= m_currentSeries;

				// A tile index past the last series means the click falls in empty grid space.
				if( m_currentSeries >= seriesCount ) {
					return null;
				}
				LayoutChartArea( xNum, nCurrentSeries, m_galleryAttributes.volume );
			}
			else {
				// Without tiling, the whole series range from scale info is laid out as one
				// full-size area.
				m_firstSeries
				= m_currentSeries
				= m_scaleInfo.m_firstSeries;
				m_lastSeries = m_scaleInfo.m_lastSeries;
				LayoutChartArea( 1, -1, 100 );
			}

			ApplySeriesAttributes( m_currentSeries );
			SetupPointLabels( true );
			int galleryIndex = m_galleryAttributes.galleryIndex;
			IGalleryType galleryType = m_galleryAttributes.galleryType;
			bool found = false;
			IGalleryTypeHitTest handler = galleryType as IGalleryTypeHitTest;

			IUIObject hit = null;
			// A gallery with its own hit-test supplies the result directly. Otherwise the gallery
			// is painted between Prepare3DEngine and Restore3DEngine, and both out values being
			// zero counts as a hit.
			if( handler != null ) {
				if( handler.HitTest( galleryIndex, this, x, y, out hit ) )
					found = true;
			}
			else {
				int first, second;
				m_bAxis = false;
				Prepare3DEngine();
				galleryType.Paint( galleryIndex, this, out first, out second );
				Restore3DEngine();
				if( first == 0 && second == 0 )
					found = true;
			}

			// When a hit is found but no object was built, a point interaction is created from the
			// current series and point.
			if( found && hit == null )
				hit = new PointInteraction( m_chart, m_currentSeries, m_currentPoint, ( m_flags & PaintMarkFlags.InBetween ) == 0, m_pointOwner );
			return hit;
		}
		private IUIObject HitTestElements( bool detectSeries, int x, int y, bool includeAxes ) {
			System.Drawing.Rectangle[] rc = m_scaleInfo.GetMarginsArray();
			IUIObject nh;
			// Axes and panes are skipped when the chart is styled to show only the plot.
			if( includeAxes && IsStyle( ChartStyles.OnlyChart ) == false ) {
				if( ( nh = m_chart.AxesX.Test( this, rc, x, y, false ) ) != null )
					return nh;
				if( ( nh = m_chart.Panes.Test( this, rc, x, y, false ) ) != null )
					return nh;
			}
			if( detectSeries )
				return null;
			if( m_chart.ShouldSerializeTitles() ) {
				if( ( nh = m_chart.Titles.Test( this, rc ) ) != null )
					return nh;
			}
			return null;
		}
		private IUIObject HitTestPaneAxes( int x, int y, bool includeAxes ) {
			IUIObject nh;
			System.Drawing.Rectangle[] rc = m_scaleInfo.GetMarginsArray();

			if( includeAxes && IsStyle( ChartStyles.OnlyChart ) == false ) {
				// Differs from HitTestElements only in passing true as the last argument to the
				// axis and pane tests.
				if( ( nh = m_chart.AxesX.Test( this, rc, x, y, true ) ) != null )
					return nh;
				if( ( nh = m_chart.Panes.Test( this, rc, x, y, true ) ) != null )
					return nh;
			}
			return null;
		}
		private IUIObject HitTestMarker( bool detectSeries, int x, int y ) {
			IUIObject hit = null;

			hit = HitTestPaneAxes( x, y, true );

			if( hit != null ) {
				return hit;
			}

			GlobalAttributes allSeries = m_chart.AllSeries;
			IGalleryTypeHitTest handler = allSeries.GalleryType as IGalleryTypeHitTest;
			// A gallery-level handler that returns true with an object ends the test. If it
			// returns false, per-point detection is turned off.
			if( handler != null ) {
				if( handler.HitTest( allSeries.GalleryIndex, this, x, y, out hit ) ) {
					if( hit != null )
						return hit;
				}
				else {
					detectSeries = false;
				}
			}

			m_stackedDetect = ( m_allSeries.stacked != Stacked.No ) ? true : m_scaleInfo.m_multiStacked;

			int series, point;
			series = point = -1;
			bool savedInBetween = false;
			bool inBetween = false;

			if( detectSeries ) {
				bool markerFound = false;
				if( ( m_dwTypeProp & GalleryProp.NoDetect ) != 0 )
					m_nValues = 0;

				// NoDetect galleries set m_nValues to zero, so this loop never runs for them.
				while( m_nValues != 0 ) {
					int first, second;
					int tolerance;

					BeginLoop();
					// Centered markers use their marker size as tolerance, connected lines use 2
					// pixels, and anything else uses 0. With tolerance 0, only Detect decides the
					// hit.
					if( ( m_dwTypeProp & ( GalleryProp.Marker | GalleryProp.Centered ) ) == ( GalleryProp.Marker | GalleryProp.Centered )
						&& m_attributesThis.markerShape != MarkerShape.None )
						tolerance = m_attributesThis.markerSize;
					else if( m_bConnected )
						tolerance = 2;
					else
						tolerance = 0;

					m_bHitMarker = inBetween = false;

					if( tolerance != 0 && m_scaleInfo.m_data.IsHidden( m_currentSeries, m_currentPoint ) == false ) {
						GetPointPos();
						Point pt = m_engine3D.Project( ref m_p3DMarker );

						// A click outside the square of half-side tolerance around the projected
						// marker stops painting for unconnected points.
						if( x > pt.X + tolerance
							|| x < pt.X - tolerance
							|| y > pt.Y + tolerance
							|| y < pt.Y - tolerance ) {
							if( m_bConnected == false )
								m_bPaint = false;
						}
						else {
							m_bHitMarker = inBetween = true;
						}
					}
					else {
						inBetween = !m_bConnected;
					}

					if( m_bPaint && m_scaleInfo.m_bUseXData == false ) {
						Rectangle bounds;
						m_bPaint = Detect( x, y, false, out bounds, false );
					}

					ClipAndPaintPoint( out first, out second );

					// Unstacked charts keep the first hit. Stacked charts keep scanning, so later
					// series win. Once a marker is hit, a plain hit in the same series no longer
					// replaces the saved point.
					if( m_bHitMarker || DetectCheck() ) {
						if( m_stackedDetect == false ) {
							series = m_currentSeriesAttributes;
							point = m_currentPoint;
							break;
						}
						if( series != m_currentSeries || m_bHitMarker || markerFound == false ) {
							point = m_currentPoint;
							savedInBetween = inBetween;
						}
						series = m_currentSeriesAttributes;
						ResetDetect();
						if( m_bHitMarker )
							markerFound = true;
					}
					EndLoop( first, second );
				}
			}

			// With no series or point found, the axes, panes and titles are tested instead.
			if( series < 0 || point < 0 )
				return HitTestElements( detectSeries, x, y, true );

			if( m_stackedDetect )
				inBetween = savedInBetween;

			m_attributesThis.galleryType.Reset();

			// For connected lines, the first point counts as in-between. Otherwise, with a
			// positive point sign, the hit moves to the segment's start; for example, current
			// point 7 gives point 6.
			if( m_bConnected ) {
				inBetween = inBetween || m_currentPoint == m_firstPoint;
				if( inBetween == false && m_pointSign > 0 )
					point = m_currentPoint - 1;
			}

			PointInteraction result = new PointInteraction( m_chart, series, point, inBetween, m_pointOwner );
			Rectangle pt_hit = Rectangle.Empty;

			if( inBetween ) {
				Point pt = m_engine3D.Project( ref m_p3DMarker );
				int cx, cy;

				if( ( m_dwTypeProp & ( GalleryProp.Marker | GalleryProp.Centered ) ) == ( GalleryProp.Marker | GalleryProp.Centered ) ) {
					cx = cy = m_attributesThis.markerSize;
				}
				else {
					// For non-marker galleries, the track box is half a side-by-side slot wide and
					// 3 pixels high. For example, width 40 with 2 side-by-side gives a 20×6 box
					// around the projected point, turned sideways for horizontal charts.
					cx = m_xyWidth / ( m_scaleInfo.m_nSideBySide * 2 );
					cy = 3;
					if( m_scaleInfo.m_bHorizontal )
						PersistenceHelper.Swap( ref cx, ref cy );
				}

				pt_hit
					= new Rectangle(
					pt.X - cx,
					pt.Y - cy,
					cx * 2,
					cy * 2 );
			}

			result.SetTrackState( pt_hit, m_dwTypeProp, m_attributesThis.markerSize );
			return result;
		}
		#endregion
	}
}
