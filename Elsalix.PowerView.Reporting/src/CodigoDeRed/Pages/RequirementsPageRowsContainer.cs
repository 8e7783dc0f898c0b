using System.Collections.Generic;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    /// <summary>
    /// Collects the requirement lines of the measurement pages, in the order the pages add them,
    /// for the requirements page.
    /// </summary>
    internal class RequirementsPageRowsContainer : IRequirementsContainter
    {
        public IList<ReportRequirementRow> Rows { get; } = new List<ReportRequirementRow>();

        public void AddRange(IEnumerable<ReportRequirementRow> rows)
        {
            foreach (var row in rows)
                Rows.Add(row);
        }
    }
}
