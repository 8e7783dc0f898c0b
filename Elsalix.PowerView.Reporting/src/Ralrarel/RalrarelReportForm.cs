using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Ralrarel
{
    /// <summary>
    /// Window of the RALRAREL report: builds the report with the given generator and shows it.
    /// </summary>
    public class RalrarelReportForm : ReportForm
    {
        public RalrarelReportForm(IReportRecordProvider recordProvider, object settings, IReportGenerator generator)
            : base(recordProvider, settings, generator, true)
        {
            Text = "RALRAREL";
        }
    }
}
