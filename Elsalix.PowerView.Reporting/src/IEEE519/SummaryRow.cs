/*
 * A summary-table report row that carries grouping text, a fixed order number and a start time.
 * Its name, pass/fail and numeric setters all route through the base Set method.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    public class SummaryRow : ReportRow
    {
        public string Name { get; set; }
        public string State { get; set; }

        public string GroupingText { get; set; }
        public int OrderNo { get; }
        public long TimeOrder { get; set; }

        public void SetName(string value)
        {
            Set(nameof(Name), value);
        }

        public void SetPassFail(string value)
        {
            Set(nameof(State), value);
        }

        /// <summary>
        /// Numbers are stored as text, formatted by IEEE519ReportGenerator.DoubleToString.
        /// </summary>
        public void Set(string what, double value)
        {
            Set(what, IEEE519ReportGenerator.DoubleToString(value));
        }

        public SummaryRow(string groupingText, int order, long startTime)
        {
            GroupingText = groupingText;
            OrderNo = order;
            TimeOrder = startTime;
        }
    }
}
