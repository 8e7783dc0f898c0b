/*
 * A report row holding text cells for one unbalance line: name, result, limit and two percentage
 * columns.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.GOST
{
    public class UnbalanceRow : ReportRow
    {
        public string Name { get; set; }
        public string Result { get; set; }
        public string Limit { get; set; }
        public string T1perc { get; set; }
        public string T2perc { get; set; }
    }
}
