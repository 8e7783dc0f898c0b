/*
 * Declares a source of Stimulsoft report variables to register.
 */
using System.Collections.Generic;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface IReportVariableProvider
    {
        IEnumerable<StiVariable> GetVariables();
    }
}
