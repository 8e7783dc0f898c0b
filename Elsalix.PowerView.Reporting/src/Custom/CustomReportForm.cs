using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Custom
{
    /// <summary>
    /// Window of the Custom report: builds the report with the given generator and shows it.
    /// </summary>
    public class CustomReportForm : ReportForm
    {
        public CustomReportForm(IReportRecordProvider recordProvider, object settings, IReportGenerator generator)
            : base(recordProvider, settings, generator, true)
        {
            Text = "Custom";
        }
    }
}
