/*
 * Declares axis titles: one fixed X title, and a Y title chosen per measurement.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    internal interface IChartPlotterAxis
    {
        string GetXAxisTitle();
        string GetYAxisTitle(IPQMeasurement measurement);
    }
}
