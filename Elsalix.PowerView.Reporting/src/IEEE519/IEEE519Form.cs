using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    /// <summary>
    /// Window of the IEEE 519 report: builds the report with the given generator and shows it.
    /// </summary>
    public class IEEE519Form : ReportForm
    {
        public IEEE519Form(IReportRecordProvider recordProvider, object settings, IReportGenerator generator)
            : base(recordProvider, settings, generator, true)
        {
            Text = "IEEE 519";
        }
    }
}
