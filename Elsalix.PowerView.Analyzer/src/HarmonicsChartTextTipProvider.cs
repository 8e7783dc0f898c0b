/*
 * Supplies the text for a point on a harmonics chart. The text is built from the hovered series'
 * channel intervals, the chart's raw x-axis values and the point index.
 */
namespace Elsalix.PowerView.Analyzer
{
    using System.Collections;
    using Elsalix.PowerView.Presentation;
    using Elsalix.PowerView.Presentation.TreeModel;

    internal class HarmonicsChartTextTipProvider : TextTipProvider
    {
        public HarmonicsChartTextTipProvider(IChartData chartData) : base(chartData) { }

        protected override void ProvideTooltipText(IChartData chartData, ChartTipEventArgs e)
        {
            var chanAxis = chartData.GetChannelBySeriesNo(e.Series);
            // A series without a channel leaves the tooltip text unset.
            if (chanAxis == null) {
                return;
            }
            IList xAxisRawData = chartData.GetXAxisRawData();
            e.Text = Localization.GetHarmonicChartTooltip(
                chanAxis.Intervals, xAxisRawData, e.Point);
        }
    }
}
