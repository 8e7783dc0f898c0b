/*
 * Runs the per-value paint loop of the marker painter. PaintAllMarkers repeats BeginLoop,
 * CreateGDIObjects, ClipAndPaintPoint and EndLoop until m_nValues reaches zero, and on a partial
 * paint it saves the Graphics clip and restores it afterward. ClipAndPaintPoint checks the current
 * value against the axis ranges and clips the segment that joins it to the previous point, which
 * may paint extra boundary points. It then paints the gallery and raises the pre- and post-marker
 * events. EndLoop moves the series/point cursor according to the advance values the gallery
 * returned, and ComputeClusterLayout updates the stack accumulators and the cluster or
 * side-by-side slot whenever a group of required series ends.
 */
using System.Drawing;
using DravoTec.WinForms.Adornments;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	// import definitions from DravoTec.WinForms.Internal
	using AttributesFlags = Internal.AttributesFlags;
	using Color = System.Drawing.Color;

  internal sealed partial class MarkerPainter : PaintMarkBase
  {
    /// <summary>
    /// A non-zero advanceSeries moves to the next series in the same group, and advancePoint moves
    /// along the points. Both can apply in one call, and each call uses up one value from
    /// m_nValues.
    /// </summary>
    public override void EndLoop(int advanceSeries, int advancePoint)
    {
      m_previousSeries = m_currentSeries;
      m_previousPoint = m_currentPoint;
      if (advanceSeries != 0)
      {
        // bWrapped records whether this call rolled over from the last series to the next point.
        // nLast keeps the cluster index from before the move so it can be compared after
        // ComputeClusterLayout.
        bool bWrapped = false;
        int nLast = m_nCluster;
        bool bSameGroup;
        do
        {
          int thisSeries = m_currentSeries;
          bool bNext = false;
          if (m_currentSeries != m_lastSeries)
          {
            bNext = true;
            m_currentSeries += m_seriesSign;
          }
          else
          {
            // After the last series the cursor returns to the first series. It moves to the next
            // point only if points remain, and then the cluster and side slots restart at the edge
            // for the direction: 0 when ascending, the last index when descending.
            m_currentSeries = m_firstSeries;
            if (m_currentPoint != m_lastPoint)
            {
              bWrapped = true;
              ComputeClusterLayout(thisSeries);
              m_nCluster = m_seriesSign > 0 ? 0 : m_nDepth - 1;
              m_nSide = m_seriesSign > 0 ? 0 : m_nSideBySide - 1;
              m_currentPoint += m_pointSign;
              m_nThisCluster = GetReqSeries(m_currentSeries);
            }
          }
          SeriesAttributes sa = PaintedChart.GetSeriesAttributes(m_currentSeries);
          bool bSeriesVisible = sa.Visible;
          Gallery ga = sa.Gallery;
          // While visibility filtering is active, a hidden series forces another pass of the loop,
          // because continue in a do-while still tests bSameGroup, which is false here.
          if (!bSeriesVisible && (IsMulti(MultiFlag.Visible) || m_seriesVisibility != null))
          {
            bSameGroup = false;
            continue;
          }
          if (bNext)
          {
            ComputeClusterLayout(thisSeries);
          }
          // With one gallery every series is in the same group. With mixed galleries, a change of
          // gallery ends the group, and with the same gallery the group holds only if the cluster
          // did not move. For example, nLast 0 and m_nCluster 1 after the layout step means the
          // loop goes on.
          if (!IsMulti(MultiFlag.Gallery))
          {
            bSameGroup = true;
          }
          else if (m_attributesThis.gallery != ga)
          {
            bSameGroup = false;
          }
          else
          {
            bSameGroup = nLast == m_nCluster;
          }
          // If the group ended at the last point without wrapping, the point restarts at the first
          // one and the search stops.
          if (!bSameGroup && !bWrapped && m_currentPoint == m_lastPoint)
          {
            m_currentPoint = m_firstPoint;
            break;
          }
        } while (!bSameGroup);
      }

      // At the last point the cursor moves to the next series and restarts at the first point.
      // Under visibility filtering it skips hidden series but never goes past m_lastSeries.
      if (advancePoint != 0)
      {
        if (m_currentPoint != m_lastPoint)
        {
          m_currentPoint += m_pointSign;
        }
        else if (m_currentSeries != m_lastSeries)
        {
          m_currentPoint = m_firstPoint;
          int thisSeries = m_currentSeries;
          bool bVisible;
          do
          {
            m_currentSeries += m_seriesSign;
            bVisible = DataAmbient.IsSeriesVisible(m_currentSeries);
          } while (m_currentSeries != m_lastSeries && (IsMulti(MultiFlag.Visible) || m_seriesVisibility != null) && !bVisible);
          ComputeClusterLayout(thisSeries);
        }
      }
      m_nValues--;
      // Restores the marker shape, which may have been changed for this value only.
      m_attributesThis.markerShape = m_nOriginalMarkerShape;
      m_gx.CurrentObject = null;
    }

    /// <summary>
    /// m_nThisCluster counts down the series left in the current required-series group, and nothing
    /// else changes until it reaches zero. At that point bFirst decides whether the current series
    /// starts a new stack or continues the previous one, which requires both to be stacked and in
    /// the same gallery.
    /// </summary>
    private void ComputeClusterLayout(int previousSeries)
    {
      bool bFirst;

      m_nThisCluster--;
      if (m_nThisCluster != 0)
      {
        return;
      }

      SeriesAttributes prev = PaintedChart.GetSeriesAttributes(previousSeries);
      Gallery ga = prev.Gallery;
      GalleryProp gp = prev.TypeProp;

      SeriesAttributes current = PaintedChart.GetSeriesAttributes(m_currentSeries);
      Gallery gc = current.Gallery;
      GalleryProp tc = current.TypeProp;

      if (m_scaleInfo.m_multiStacked)
      {
        if (m_seriesSign < 0)
        {
          bool bStackedPrevious = prev.Stacked ? ((gp & GalleryProp.Stacked) != 0) : false;
          bFirst = !(bStackedPrevious && (tc & GalleryProp.Stacked) != 0 && ga == gc);
        }
        else
        {
          bool bStacked = current.Stacked ? ((tc & GalleryProp.Stacked) != 0) : false;
          bFirst = !(bStacked && (gp & GalleryProp.Stacked) != 0 && ga == gc);
        }
      }
      else
      {
        bFirst = m_attributesThis.stacked == Stacked.No;
      }

      if (bFirst)
      {
        // A new stack restarts its accumulated top and bottom at zero.
        m_dAcumMax = m_dAcumMin = 0;
      }
      m_nThisCluster = current.RequiredSeries;
      if (!bFirst)
      {
        return;
      }

      // The cluster slot moves in the series direction and wraps. For example, with m_nDepth 3 and
      // sign +1, slot 2 becomes 3 and wraps to 0.
      if (IsFlag(AttributesFlags.Cluster))
      {
        m_nCluster += m_seriesSign;
        if (m_seriesSign > 0 && m_nCluster >= m_nDepth ||
          m_seriesSign < 0 && m_nCluster < 0)
        {
          m_nCluster = m_seriesSign > 0 ? 0 : m_nDepth - 1;
        }
      }
      else if (!IsMulti(MultiFlag.Gallery) || ((gp & GalleryProp.SideBySide) != 0))
      {
        // 2D/Side-by-Side LineChart special case
        m_nSide += m_seriesSign;
        if (m_seriesSign > 0 && m_nSide >= m_nSideBySide ||
          m_seriesSign < 0 && m_nSide < 0)
        {
          m_nSide = m_seriesSign > 0 ? 0 : m_nSideBySide - 1;
        }
      }
    }

    /// <summary>
    /// Grows the rectangle by the 3D depth to the right and upward while keeping its bottom edge.
    /// For example, (10,20,100,50) with zDesp 8 gives (10,12,108,58): the bottom stays at 70 and
    /// the right edge moves to 118. Any earlier region is disposed before it is replaced.
    /// </summary>
    private void SetClipRegion(Rectangle rect)
    {
      rect.Width += m_scaleInfo.m_zDesp;
      rect.Height += m_scaleInfo.m_zDesp;
      rect.Y -= m_scaleInfo.m_zDesp;
      if (m_regionClip != null)
      {
        m_regionClip.Dispose();
      }
      m_regionClip = new System.Drawing.Region(rect);
    }

    public void PaintAllMarkers()
    {
      int nextSeries, nextPoint;
      bool bLastPointHighlighted;

      m_bDetecting = false;
      // On a partial paint the current clip is kept in m_regionFull so it can be put back after
      // the loop.
      if (!m_fullPaint)
      {
        m_regionFull = m_gx.Clip;
        Rectangle clipTemp = m_rcChart;
        SetClipRegion(new Rectangle(clipTemp.X, clipTemp.Y, clipTemp.Width, clipTemp.Height));
      }
      // When there is no highlight mode, the first CreateGDIObjects call is told that the last
      // point was already highlighted.
      bLastPointHighlighted = m_modeHighlight == HighlightModes.None;
      while (m_nValues != 0)
      {
        BeginLoop();
        CreateGDIObjects(bLastPointHighlighted);
        this.ClipAndPaintPoint(out nextSeries, out nextPoint);
        EndLoop(nextSeries, nextPoint);
      }
      if (m_labelOrganizer != null)
      {
        m_labelOrganizer.Draw(m_gx, m_bConnected);
      }
      // Puts back the saved clip and releases both regions, so the next partial paint starts
      // without stale regions.
      if (!m_fullPaint)
      {
        m_gx.Clip = m_regionFull;
        if (m_regionFull != null)
        {
          m_regionFull.Dispose();
        }
        m_regionClip.Dispose();
        m_regionClip = null;
        m_regionFull = null;
      }
      m_gx.CurrentObject = null;
    }

    public void ClipAndPaintPoint(out int nextSeries, out int nextPoint)
    {
      Outside clippedFlags = DravoTec.WinForms.Internal.Outside.None;
      const int N = 3;
      System.Drawing.Point[] ptClipped = new System.Drawing.Point[N];
      int np = 0;
      if (!m_hidden)
      {
        double dErrorValue = 0;
        // With percentage replacement, a tolerance of 0.0001 stops rounding from flagging values
        // at the bounds. For example, m_minY 0 and m_dValue -0.00005 gives 0.00005, which is not
        // below 0, so the value is not clipped.
        if ((m_nAccumulate & ACCUMFLAG.ReplacePercentage) != 0)
        {
          dErrorValue = 0.0001;
        }
        if (m_dValue + dErrorValue < m_minY)
        {
          // The flags name the side on screen, so the side depends on the sign of the axis's
          // PixelsPerUnit.
          clippedFlags |= m_axisY.PixelsPerUnit < 0 ? Outside.Up : Outside.Down;
        }
        if (m_dValue > m_maxY + dErrorValue)
        {
          clippedFlags |= m_axisY.PixelsPerUnit < 0 ? Outside.Down : Outside.Up;
        }
        if (m_scaleInfo.m_bUseXData)
        {
          double dX = m_scaleInfo.m_data.X[m_currentSeries, m_currentPoint];
          if (dX < m_minX)
          {
            clippedFlags |= m_axisX.PixelsPerUnit < 0 ? Outside.Right : Outside.Left;
          }
          if (dX > m_maxX)
          {
            clippedFlags |= m_axisX.PixelsPerUnit < 0 ? Outside.Left : Outside.Right;
          }
        }
        // The segment runs from the previous pixel position to the current one. It is clipped as a
        // connected line only when a line is drawn from a previous point that is visible and
        // unstacked, and the clipper returns up to N points in ptClipped, with their count in np.
        if ((m_dwTypeProp & GalleryProp.NoClip) == 0)
        {
          RECT rcClip = new RECT(m_minXPix, m_minYPix, m_maxXPix, m_maxYPix);
          RECT rcLine = new RECT(m_xyLastIndex, m_xyLastValue, m_xyIndex, m_xyValue);
          bool bConnect = m_bConnected && m_currentPoint != m_firstPoint &&
            m_attributesThis.stacked == Stacked.No &&
            (m_dwTypeProp & GalleryProp.ClipStraight) == 0 && !m_hiddenLast;
          ClipSegmentToRect(ref rcClip, ref rcLine, m_scaleInfo.m_xSign, m_scaleInfo.m_ySign, bConnect, m_scaleInfo.m_bUseXData, clippedFlags, m_clippedFlags, ref ptClipped, ref np);
        }
      }

      // Saves the unclipped position, which becomes the previous one on the next call and is also
      // restored after this paint.
      m_xyLastValue = m_xyValue;
      m_xyLastIndex = m_xyIndex;
      m_clippedFlagsLast = m_clippedFlags;
      int iItPoint = m_firstPoint;

      // Paints the boundary crossings as extra points. m_dValue is set to MaxValue and m_lastPoint
      // is pushed one step past the range. Painting is suppressed when the current value is
      // outside horizontally.
      if (np > 1)
      {
        int nSeries, nPoint;
        double dSavedValue = m_dValue;
        m_dValue = double.MaxValue;
        int iSavedPoint = m_lastPoint;
        m_lastPoint += m_lastPoint > m_firstPoint ? 1 : -1;
        // force not to paint
        bool savedPaint = m_bPaint;
        m_bPaint = m_bPaint && (m_clippedFlags & Outside.Horizontal) == 0;
        m_xyIndex = ptClipped[0].X;
        m_xyValue = ptClipped[0].Y;
        GetPointPos();
        PaintGallery(out nSeries, out nPoint);
        // m_firstPoint steps outside the range so that checks comparing against it do not see the
        // current point as the first one. It is restored from iItPoint after the real paint.
        m_firstPoint += m_lastPoint > m_firstPoint ? -1 : 1;
        // restore real setting
        m_bPaint = savedPaint;

        m_clippedFlagsLast = Outside.Up;
        m_hiddenLast = m_hidden;
        // A third clipped point means a second crossing, which is painted with no clip flags.
        if (np > 2)
        {
          m_clippedFlags = DravoTec.WinForms.Internal.Outside.None;
          m_xyIndex = ptClipped[1].X;
          m_xyValue = ptClipped[1].Y;
          GetPointPos();
          PaintGallery(out nSeries, out nPoint);
        }
        m_dValue = dSavedValue;
        m_lastPoint = iSavedPoint;
      }

      // The last clipped point replaces the current position. If the clipper returned nothing and
      // the value is outside a clipped axis, painting is turned off.
      if (np != 0)
      {
        m_xyIndex = ptClipped[np - 1].X;
        m_xyValue = ptClipped[np - 1].Y;
      }
      else if (clippedFlags != DravoTec.WinForms.Internal.Outside.None && (m_dwTypeProp & GalleryProp.NoClip) == 0)
      {
        m_bPaint = false;
      }
      m_clippedFlags = clippedFlags;

      // A pre-paint handler that sets Handled suppresses the gallery paint, but the post-paint
      // event is still raised.
      bool bPaintMarker = IsStyle(ChartStyles.PaintMarker) && !m_bDetecting && !m_hidden;
      GetPointPos();
      if (bPaintMarker)
      {
        Point ptMarker = m_engine3D.Project(ref m_p3DMarker);
        PaintMarkerEventArgs args = new PaintMarkerEventArgs(m_gx.Graphics, m_currentSeries, m_currentPoint, ptMarker);
        PaintedChart.OnPrePaintMarker(args);
        if (args.Handled)
        {
          m_bPaint = false;
        }
      }

      PaintGallery(out nextSeries, out nextPoint);
      m_firstPoint = iItPoint;
      m_hiddenLast = m_hidden;
      // Goes back to the unclipped pixel position saved before clipping.
      m_xyIndex = m_xyLastIndex;
      m_xyValue = m_xyLastValue;
      Point ptPoint = m_engine3D.Project(ref m_p3DMarker);
      if (!m_bConnected && !m_hidden && m_bPaint)
      {
        PaintCurrentPointLabel(ptPoint, false);
      }
      if (bPaintMarker)
      {
        PaintedChart.OnPaintMarker(new PaintMarkerEventArgs(m_gx.Graphics, m_currentSeries, m_currentPoint, ptPoint));
      }
    }

    private void PaintGallery(out int nextSeries, out int nextPoint)
    {
      // The gallery type paints the current value and reports through the out values how EndLoop
      // should advance.
      m_attributesThis.galleryType.Paint(m_attributesThis.galleryIndex, this, out nextSeries, out nextPoint);
      m_bFirst = false;
    }

    /// <summary>
    /// Swaps Near and Far and returns Center unchanged.
    /// </summary>
    private static System.Drawing.StringAlignment FlipAlignment(System.Drawing.StringAlignment alignment)
    {
      if (alignment == System.Drawing.StringAlignment.Near)
      {
        alignment = System.Drawing.StringAlignment.Far;
      }
      else
      if (alignment == System.Drawing.StringAlignment.Far)
      {
        alignment = System.Drawing.StringAlignment.Near;
      }
      return alignment;
    }
  } // MarkerPainter class
} // DravoTec.WinForms namespace
