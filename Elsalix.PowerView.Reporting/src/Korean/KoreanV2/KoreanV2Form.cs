using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Korean.KoreanV2
{
    /// <summary>
    /// Window of the Korean V2 report: builds the report with the given generator and shows it.
    /// </summary>
    public class KoreanV2Form : ReportForm
    {
        public KoreanV2Form(IReportRecordProvider recordProvider, object settings, IReportGenerator generator)
            : base(recordProvider, settings, generator, true)
        {
            Text = "Korean V2";
        }
    }
}
