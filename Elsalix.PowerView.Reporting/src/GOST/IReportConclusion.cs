/*
 * Declares a conclusion that is initialised for a family, updated per quantity type with one or
 * several criteria results, and read back as rows.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.GOST
{
    public interface IReportConclusion
    {
        void InitConclusion(Family family);
        IEnumerable<ConclusionRow> GetConclusionRows();
        void UpdateConclusion(QuantityType quantityType, PQCriteriaResult result);
        void UpdateConclusion(QuantityType quantityType, IEnumerable<PQCriteriaResult> result);
    }
}
