using System;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Gives a chart's point tooltips their text: it listens to the chart's TipPoint and lets the
    /// subclass write the text for the hovered series and point. Dispose stops listening.
    /// </summary>
    internal abstract class TextTipProvider : IDisposable
    {
        private readonly IChartData _chartData;

        protected TextTipProvider(IChartData chartData)
        {
            _chartData = chartData;
            if (_chartData.Events != null)
                _chartData.Events.TipPoint += Events_TipPoint;
        }

        private void Events_TipPoint(object sender, ChartTipEventArgs e)
        {
            if (e.Point < 0)
                return;
            ProvideTooltipText(_chartData, e);
        }

        protected abstract void ProvideTooltipText(IChartData chartData, ChartTipEventArgs e);

        public void Dispose()
        {
            if (_chartData.Events != null)
                _chartData.Events.TipPoint -= Events_TipPoint;
        }
    }
}
