/*
 * Read-only view of the analysis results, special results, criteria provider and data record
 * behind report criteria.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.PV
{
    public interface ICriteriaResults
    {
        IPQAnalysisResults AnalysisResults { get;           }
        IPQAnalysisResults SpecialResults  { get;           }

        IPQCriteriaProvider CriteriaProvider { get; }
        PQDataSingleRecord      Record           { get; }
    }
}
