/*
 * Base for multi-series scatter views, whose chart data is a ScatterChartData built on the chart's
 * full ChartProperties with its flag argument set to true.
 */
using DravoTec.WinForms;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer.Views
{
    internal abstract class ChartMultipleViewScatter : ChartMultipleView
    {
        protected override IChartData CreateChartData(ChartPanel chart)
        {

            var chartProperties = new ChartProperties(chart.AxChart);

            return new ScatterChartData(this, chart.AxChart, chartProperties, true);
        }
    }
}
