/*
 * A report row carrying one formatted conclusion line in Result.
 */
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.GOST
{
    public class ConclusionRow : ReportRow
    {
        public string Result { get; set; }
    }
}
