/*
 * Declares a source of requirement rows; VoltagePage returns only the rows it collected during
 * Register, so calling it earlier yields none.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    public interface IReportRequirements
    {
        IEnumerable<ReportRequirementRow> GetRequirements();
    }
}
