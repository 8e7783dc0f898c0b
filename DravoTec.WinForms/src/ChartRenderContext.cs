// The chart's scale and layout engine: the plot rectangle, the series and point ranges and the pixel scale.
using System;
using System.Drawing;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// The scale state of one chart, recomputed from its data, axes and bounds: what series and
	/// points are shown, the plot rectangle and the pixel extents the painter and axes use.
	/// </summary>
	public sealed class ChartRenderContext : ScaleInfoBase
	{
		/// <summary>The gap, in logical pixels, around a plot area whose margins are computed.</summary>
		const int AutoMargin = 10;

		private readonly Chart chart;
		private Rectangle[] margins = new Rectangle[4];

		public ChartRenderContext(Chart chart)
		{
			this.chart = chart;
		}

		public override bool UseXData
		{
			get { return m_bUseXData; }
		}

		/// <summary>The left, top, right and bottom margins around the plot area.</summary>
		public override Rectangle[] GetMarginsArray()
		{
			return margins;
		}

		public override void ScrollDataTo(int position)
		{
			m_nScrollPos = position;
		}

		public override void GetSeriesRange(int seriesIndex, out int seriesStart, out int seriesCount)
		{
			chart.GetSeriesRange(seriesIndex, out seriesStart, out seriesCount);
		}

		internal void Initialize()
		{
			m_seriesSign = m_pointSign = m_xSign = m_x3DSig = m_zSig = 1;
			m_ySign = -1;
			m_nDepth = 1;
			m_nSideBySide = 1;
			m_data = m_dataRaw = chart.Data;
			m_pendingUpdates |= RepaintFlags.Recalc | RepaintFlags.Layout;
		}

		/// <summary>Takes the chart's data anew after it was replaced.</summary>
		internal void ReloadData()
		{
			m_data = m_dataRaw = chart.Data;
			m_pendingUpdates |= RepaintFlags.Recalc | RepaintFlags.Layout;
		}

		/// <summary>Before the frame lays out again, the margins the axes took and the pane offsets start over.</summary>
		internal void ResetLayoutState()
		{
			m_usedMargins = 0;
			foreach (Pane pane in chart.Panes)
				pane.ResetOffsets();
		}

		/// <summary>
		/// Takes the series and point ranges from the data and the gallery, and lays the panes and
		/// axes out again inside the current plot rectangle.
		/// </summary>
		internal void Recalculate()
		{
			UpdateData();
			LayoutPanes(null);
		}

		/// <summary>
		/// Lays the chart out inside bounds: the plot-area margins, the titles, the room the axes
		/// take, then the panes and the pixel scale of every axis.
		/// </summary>
		internal void Layout(IGraphicsEx graphics, bool printing, ref Rectangle bounds)
		{
			if (printing)
				m_flags |= ScaleFlags.Print;
			else
				m_flags &= ~ScaleFlags.Print;
			UpdateData();
			m_rcControl = new RECT(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom);

			Margins plotMargins = chart.PlotAreaMargin;
			int auto = LogicalToPhysical(ScaleInfoBase.LogicalToScreen(AutoMargin));
			Rectangle outer = bounds;
			Rectangle rc = Rectangle.FromLTRB(
				bounds.Left + (plotMargins.Left < 0 ? auto : plotMargins.Left),
				bounds.Top + (plotMargins.Top < 0 ? auto : plotMargins.Top),
				bounds.Right - (plotMargins.Right < 0 ? auto : plotMargins.Right),
				bounds.Bottom - (plotMargins.Bottom < 0 ? auto : plotMargins.Bottom));
			// The margins run from here, so the titles are painted in the room they take.
			outer = rc;
			chart.Titles.CalcItemHeights(graphics, RepaintFlags.Margin, ref rc);

			m_usedMargins = 0;
			if ((m_dwTypeProp & GalleryProp.Axis) != 0)
			{
				// The axes get a first scale over the whole area, so that their labels exist when
				// the room they take is measured.
				m_rcChart = new RECT(rc.Left, rc.Top, rc.Right, rc.Bottom);
				LayoutPanes(graphics);
				chart.AxesX.LayoutAxes(this, graphics, RepaintFlags.Margin, ref rc);
				foreach (Pane pane in chart.Panes)
					pane.LayoutAxes(this, graphics, RepaintFlags.Margin, ref rc);
			}
			if (rc.Width < 0)
				rc.Width = 0;
			if (rc.Height < 0)
				rc.Height = 0;
			Layout3D(ref rc);
			m_rcChart = new RECT(rc.Left, rc.Top, rc.Right, rc.Bottom);
			margins = PersistenceHelper.GetTitleRectangles(ref outer, ref rc, 0);
			LayoutPanes(graphics);
			// The chart's own pending frame layout (Layout) stays for its next paint.
			m_pendingUpdates &= ~RepaintFlags.Recalc;
		}

		/// <summary>
		/// The depth of a 3D axis chart: View3D.Depth percent of the room one point takes, for each
		/// row of clustered series. The unrotated view shifts the back of the box up and to the
		/// right by a share of the depth (as the painter does for a tiled chart), so the front of
		/// the plot gives up that room; a rotated view is fitted by the 3D engine. The walls stand
		/// on the floor at the near-left edge, the back wall at the far end of the depth.
		/// </summary>
		private void Layout3D(ref Rectangle rc)
		{
			Attributes3D view3D = chart.View3D;
			m_zMax = m_zDesp = m_xWall = m_zWall = 0;
			m_wallWidth = view3D.BoxThickness;
			m_flags &= ~ScaleFlags.Floor;
			if ((m_attributesFlags & AttributesFlags.Show3D) == 0 || (m_dwTypeProp & GalleryProp.No3D) != 0)
				return;
			m_flags |= ScaleFlags.Floor;
			m_zMax = PersistenceHelper.Normalize(PersistenceHelper.MulDiv(rc.Width / Math.Max(m_pointCount, 1), view3D.Depth, 100) * m_nDepth);
			if (!view3D.Rotated)
			{
				m_zMax = (int)(m_zMax / 1.35355);
				m_zDesp = (int)(m_zMax * 0.35355);
				rc = Rectangle.FromLTRB(rc.Left, rc.Top + m_zDesp, Math.Max(rc.Left, rc.Right - m_zDesp), Math.Max(rc.Top + m_zDesp, rc.Bottom));
			}
			m_xWall = m_x3DSig > 0 ? rc.Left : rc.Right;
		}

		internal void Update(IGraphicsEx graphics, bool printing, Rectangle bounds)
		{
			// Callers that only need the scale brought up to date (zoom, scroll, sizes) pass no
			// graphics and no bounds: the last bounds, or else the control's, are laid out again,
			// measured on a bitmap's graphics.
			if (bounds.IsEmpty)
				bounds = m_rcControl.IsEmpty() ? chart.ClientRectangle : (Rectangle)m_rcControl;
			if (graphics != null)
			{
				Layout(graphics, printing, ref bounds);
				return;
			}
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (GraphicsEx gx = new GraphicsEx(Graphics.FromImage(bitmap)))
				Layout(gx, printing, ref bounds);
		}

		/// <summary>The counts, ranges and gallery flags the painter reads, from the chart's data.</summary>
		private void UpdateData()
		{
			DataValues data = chart.Data;
			m_data = m_dataRaw = data;
			m_seriesCount = data.Series;
			m_pointCount = data.Points;
			GlobalAttributes allSeries = chart.AllSeries;
			AttributesBase attributes = allSeries.Attributes;
			m_dwTypeProp = attributes.typeProp;
			m_attributesFlags = attributes.flags;
			m_bHorizontal = allSeries.ComputeHorizontal();
			m_bUseXData = data.X.HasData;

			int visible = 0;
			bool perSeries = chart.ShouldSerializeSeries();
			for (int i = 0; i < m_seriesCount; i++)
			{
				if (!perSeries || i >= chart.Series.Count || chart.Series[i].Visible)
					visible++;
			}
			m_visibleSeriesCount = visible;
			m_firstSeries = 0;
			m_lastSeries = m_seriesCount - 1;
			m_firstPoint = 0;
			m_lastPoint = m_pointCount - 1;
			m_nNumMark = m_pointCount;
			m_multiStacked = attributes.stacked != Stacked.No;
			// Bars stand side by side unless they are stacked or clustered in depth.
			m_nSideBySide = m_multiStacked || (attributes.flags & AttributesFlags.Cluster) != 0 ? 1 : Math.Max(visible, 1);
			m_nDepth = (attributes.flags & AttributesFlags.Cluster) != 0 ? Math.Max(visible, 1) : 1;
			m_rotatedView = chart.View3D.Rotated;
			m_engine3D = new Renderer3D(chart.View3D);

			PaneCollection panes = chart.Panes;
			m_paneInfo = new PaneScaleInfo[panes.Count];
			for (int i = 0; i < m_paneInfo.Length; i++)
			{
				m_paneInfo[i] = new PaneScaleInfo();
				m_paneInfo[i].depth = m_nDepth;
				m_paneInfo[i].sideBySide = m_nSideBySide;
				m_paneInfo[i].seriesCount = m_seriesCount;
			}
			// Auto-scaled axes take their range from the values and the gallery just read. This
			// runs within a layout, so the axes' change notices must not ask for another paint.
			ChartState state = chart.InternalFlag;
			chart.InternalFlag = state | ChartState.RepaintSuspended;
			try
			{
				data.RecalculateScale();
			}
			finally
			{
				chart.InternalFlag = state;
			}
		}

		/// <summary>
		/// Shares the plot rectangle among the visible panes by their proportions (each below the
		/// titles of the panes above it) and gives every axis its pixel scale.
		/// </summary>
		private void LayoutPanes(IGraphicsEx graphics)
		{
			Rectangle rc = m_rcChart;
			// Values grow to the right and upwards: Y pixels count back from the bottom edge.
			m_minXPix = rc.Left;
			m_maxXPix = rc.Right;
			m_xSign = 1;
			m_minYPix = rc.Bottom;
			m_maxYPix = rc.Top;
			m_ySign = -1;
			if (rc.Width <= 0 || rc.Height <= 0)
				return;

			PaneCollection panes = chart.Panes;
			double total = 0;
			int titles = 0;
			bool first = true;
			foreach (Pane pane in panes)
			{
				if (!pane.Visible)
					continue;
				total += pane.Proportion;
				if (graphics != null)
					titles += pane.CalculateExtent(graphics, first);
				first = false;
			}
			if (total <= 0)
				total = 1;
			int extent = (m_bHorizontal ? rc.Width : rc.Height) - titles;
			// Offsets run from the top (titles of the panes above included) and from the bottom.
			int offsetMax = 0, offsetMin = titles;
			double before = 0;
			foreach (Pane pane in panes)
			{
				if (!pane.Visible)
					continue;
				pane.DockTitle(this);
				pane.UpdateOffsets(extent, total - before, total, ref offsetMax, ref offsetMin);
				before += pane.Proportion;
				pane.PaintAxes(this, graphics, rc.Width, rc.Height);
			}
			foreach (Axis axis in chart.AxesX)
				axis.LayoutAxis(this, graphics, rc.Width, rc.Height, 0, 0);
			// The pixels from one point to the next: the slot a bar or marker takes.
			Axis axisX = chart.AxisX;
			m_xyDist = Math.Abs(axisX.ValueToPixel(this, 1) - axisX.ValueToPixel(this, 0));
		}
	}
}
