namespace Elsalix.PowerView.Analyzer
{
    using Elsalix.PowerView.Presentation;
    using Elsalix.PowerView.Presentation.TreeModel;

    /// <summary>
    /// Plain text tips for charts whose x axis is time measurements.
    /// </summary>
    internal class SimpleChartTextTipProvider : TextTipProvider
    {
        public SimpleChartTextTipProvider(IChartData chartData) : base(chartData) { }

        protected override void ProvideTooltipText(IChartData chartData, ChartTipEventArgs e)
        {
            var chanAxis = chartData.GetChannelBySeriesNo(e.Series);
            // Points without a channel for their series get no text. The cast assumes the x axis
            // holds a TimeMeasurement.
            if (chanAxis == null) {
                return;
            }
            var xAxisData = (TimeMeasurement)chartData.GetXAxisData();
            e.Text = Localization.GetChartTooltip(chanAxis.Intervals, xAxisData, e.Point);
        }
    }
}
