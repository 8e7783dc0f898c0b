using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Korean.Korean
{
    /// <summary>
    /// Window of the Korean report: builds the report with the given generator and shows it.
    /// </summary>
    public class KoreanForm : ReportForm
    {
        public KoreanForm(IReportRecordProvider recordProvider, object settings, IReportGenerator generator)
            : base(recordProvider, settings, generator, true)
        {
            Text = "Korean";
        }
    }
}
