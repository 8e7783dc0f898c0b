/*
 * Declares computing voltage deviation report variables from results keyed by quantity definition
 * for one phase type, with the report conclusion passed in, and separately registering a component
 * on a report.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.GOST
{
    internal interface IVoltageDeviationResultsCalculator
    {
        IEnumerable<StiVariable> VoltageDeviationResults(
            IDictionary<QuantityDef, PQCriteriaResult> results,
            IReportConclusion reportConclusion,
            PhaseType phaseType);

        void RegisterComponent(IStiReport report);
    }
}
