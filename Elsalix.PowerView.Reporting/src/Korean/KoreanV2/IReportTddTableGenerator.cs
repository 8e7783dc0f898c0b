/*
 * Turns a sequence of TddSpecificHarmonic limits into the TddTableRow entries of a table.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Reporting.IEEE519;

namespace Elsalix.PowerView.Reporting.Korean.KoreanV2
{
    public interface IReportTddTableGenerator
    {
        IEnumerable<TddTableRow> GetTddTableRows(IEnumerable<TddSpecificHarmonic> harmLimits);
    }
}
