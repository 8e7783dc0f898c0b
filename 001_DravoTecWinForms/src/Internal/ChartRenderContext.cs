// The chart's scale and layout engine: the plot rectangle, the series and point ranges and the pixel scale.
using System;
using System.Drawing;

namespace DravoTec.WinForms.Internal
{
	/// <summary>
	/// The scale state of one chart, recomputed from its data, axes and bounds: what series and
	/// points are shown, the plot rectangle and the pixel extents the painter and axes use.
	/// </summary>
	public sealed class ChartRenderContext : ScaleInfoBase
	{
		private readonly Chart chart;

		public ChartRenderContext(Chart chart)
		{
			this.chart = chart;
		}

		public override bool UseXData
		{
			get { return m_bUseXData; }
		}

		public override Rectangle[] GetMarginsArray()
		{
			return new Rectangle[0];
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
		}

		/// <summary>Takes the chart's data anew after it was replaced.</summary>
		internal void k()
		{
			m_data = m_dataRaw = null;
			m_pendingUpdates |= RepaintFlags.Recalc | RepaintFlags.Layout;
		}

		internal void ResetLayoutState()
		{
		}

		internal void Recalculate()
		{
		}

		internal void Layout(IGraphicsEx graphics, bool printing, ref Rectangle bounds)
		{
		}

		internal void Update(IGraphicsEx graphics, bool printing, Rectangle bounds)
		{
		}
	}
}
