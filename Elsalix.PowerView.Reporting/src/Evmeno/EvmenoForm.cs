using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    /// <summary>
    /// Window of the Evmeno report, opened by Analyzer's ReportFormBuilder with the record provider only:
    /// builds the report of the main record under the default report criteria of its nominal voltage.
    /// </summary>
    public class EvmenoForm : ReportForm
    {
        public EvmenoForm(IReportRecordProvider recordProvider)
            : base(recordProvider, null, new EvmenoReportGenerator(), true)
        {
            Text = "Evmeno";
        }
    }
}
