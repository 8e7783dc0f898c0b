using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.EnergyDemand
{
    /// <summary>
    /// Window of the Energy demand report: builds the report with the given generator and shows it.
    /// </summary>
    public class EnergyDemandReportForm : ReportForm
    {
        public EnergyDemandReportForm(IReportRecordProvider recordProvider, object settings, IReportGenerator generator)
            : base(recordProvider, settings, generator, true)
        {
            Text = "Energy demand";
        }
    }
}
