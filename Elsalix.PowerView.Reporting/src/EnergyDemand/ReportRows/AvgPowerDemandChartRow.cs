/*
 * Holds one slice value of the average power demand pie chart.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.EnergyDemand.ReportRows
{
    public class AvgPowerDemandChartRow : ReportRow
    {
        public double QValue { get; set; }
    }
}
