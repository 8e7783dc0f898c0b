/*
 * Declares a source of report variables for contacts.
 */
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Common
{
    public interface IReportContactsProvider
    {
        IEnumerable<StiVariable> GetVariables();
    }
}
