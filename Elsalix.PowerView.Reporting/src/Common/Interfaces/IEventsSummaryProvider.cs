/*
 * Declares three sources of report variables holding placeholder values, one each for transients,
 * dips and swells.
 */
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    internal interface IEventsSummaryProvider
    {
        IEnumerable<StiVariable> GetTransientPlaceholderValues();
        IEnumerable<StiVariable> GetDipPlaceholderValues();
        IEnumerable<StiVariable> GetSwellPlaceholderValues();
    }
}
