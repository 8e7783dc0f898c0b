/*
 * Builds the default Korean criteria list: negative-sequence current ratio and total power factor,
 * both in percent on RmsAvg intervals, with 30.0 and 90.0 as their third numeric argument, wrapped
 * in a ListCriteriaProvider.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    public class KoreanDefaultCriteriaProvider : ICriteriaProvider
    {
        public IPQCriteriaProvider GetDefault(AnalysisSettings settings, PQDataSingleRecord rec)
        {
            List<PQCriteria> pqs = new List<PQCriteria>();
            pqs.Add(new PQCriteria(new QuantityInfo(QuantityType.NegativeSequenceCurrentRatio, PhaseType.Undefined, 0, IntervalType.RmsAvg), new UnitInfo(Unit.Percent), 0.0, 0.0, 30.0, 100.0));
            pqs.Add(new PQCriteria(new QuantityInfo(QuantityType.PowerFactor, PhaseType.Totals, 0, IntervalType.RmsAvg), new UnitInfo(Unit.Percent), 0.0, 0.0, 90.0, 100.0));
            return new ListCriteriaProvider(PQStandard.KOREAN, settings, pqs);
        }
    }
}
