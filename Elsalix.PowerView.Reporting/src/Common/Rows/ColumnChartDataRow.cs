/*
 * One column-chart point whose category text is held in Time, with a nullable float value.
 */
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Common.Rows
{
    public class ColumnChartDataRow : IChartDataRow<string>
    {
        public string Time { get; set; }
        public float? Value { get; set; }
    }
}
