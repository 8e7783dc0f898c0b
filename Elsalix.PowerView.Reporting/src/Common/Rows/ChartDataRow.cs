/*
 * One time-chart point: a timestamp and a nullable float value, so a point may carry no value.
 */
using System;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Common.Rows
{
    public class ChartDataRow : IChartDataRow<DateTime>
    {
        public DateTime Time { get; set; }
        public float? Value { get; set; }
    }
}
