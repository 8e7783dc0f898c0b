/*
 * Names a chart series by delegating to the localization helper's symbol, phase, unit and interval
 * text for the measurement.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    public class ChartPlotterSeriesNameProvider : IChartPlotterSeriesNameProvider
    {
        public string GetName(IPQMeasurement measurement)
        {
            return Localization.GetSymbolPhaseUnitInterval(measurement);
        }
    }
}
