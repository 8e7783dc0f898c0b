/*
 * Declares producing a chart series name for one measurement.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    public interface IChartPlotterSeriesNameProvider
    {
        string GetName(IPQMeasurement measurement);
    }
}
