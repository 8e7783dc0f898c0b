/*
 * Declares selecting TDD criteria from a standard, a percentile, a report type and a bus voltage.
 */
#region

using Elsalix.PowerView.PQ;

#endregion

namespace Elsalix.PowerView.Reporting.IEEE519
{
    internal interface ITddCriteriaProvider
    {
        IGetTddCriteria GetTddCriteria(PQStandard standard, double percentile, ReportTypeEnum reportType, double busVoltage);
    }
}
