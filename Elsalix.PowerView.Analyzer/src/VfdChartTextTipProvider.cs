using System.Collections;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Tooltips of the VFD chart, whose x axis is the supply frequency: the channel, its value at
    /// the point and the frequency there.
    /// </summary>
    internal class VfdChartTextTipProvider : TextTipProvider
    {
        public VfdChartTextTipProvider(IChartData chartData) : base(chartData) { }

        protected override void ProvideTooltipText(IChartData chartData, ChartTipEventArgs e)
        {
            var measurement = chartData.GetMeasurementBySeriesNo(e.Series);
            IList frequencies = chartData.GetXAxisRawData();
            if (measurement == null || measurement.Array == null || e.Point >= measurement.Array.Length
                || frequencies == null || e.Point >= frequencies.Count)
                return;

            e.Text = measurement.Name + ": " + Localization.GetValueWithUnit(measurement.Array[e.Point], measurement.UnitInfo)
                     + "\n" + Localization.GetValueWithUnit(System.Convert.ToDouble(frequencies[e.Point]), Unit.Hertz);
        }
    }
}
