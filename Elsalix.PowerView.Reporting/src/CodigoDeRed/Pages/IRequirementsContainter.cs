/*
 * Declares a container that exposes its requirement rows as a list and appends many rows at once.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Pages
{
    internal interface IRequirementsContainter
    {
        IList<ReportRequirementRow> Rows { get; }
        void AddRange(IEnumerable<ReportRequirementRow> rows);
    }
}
