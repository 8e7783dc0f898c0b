/*
 * Bundles analysis results, a separate special result set, the criteria provider and a single data
 * record.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.Common.Interfaces
{
    public interface ICriteriaResults
    {
        IPQAnalysisResults AnalysisResults { get; }
        IPQAnalysisResults SpecialResults { get; }
        IPQCriteriaProvider CriteriaProvider { get; }
        PQDataSingleRecord Record { get; }
    }
}
