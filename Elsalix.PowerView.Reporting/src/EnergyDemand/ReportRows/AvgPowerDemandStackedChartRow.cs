/*
 * One time point of the stacked average power demand chart. The four values are bound by property
 * name to chart series, and YAxisName supplies the axis title.
 */
using Elsalix.PowerView.Reporting.Common;
using System;

namespace Elsalix.PowerView.Reporting.EnergyDemand.ReportRows
{
    class AvgPowerDemandStackedChartRow : ReportRow
    {
        public double PPlus { get; set; }
        public double QPlus { get; set; }
        public double Su { get; set; }
        public double Sen { get; set; }
        public DateTime Time { get; set; }
        public string YAxisName { get; set; }
    }
}
