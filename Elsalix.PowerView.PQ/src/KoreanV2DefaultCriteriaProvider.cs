/*
 * Repeats the first Korean defaults, negative-sequence current ratio at 30.0 and total power
 * factor at 90.0, and adds a voltage THD criterion on THDpercV3Avg intervals at 5.0, all in
 * percent and registered under PQStandard.KOREAN.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    public class KoreanV2DefaultCriteriaProvider : ICriteriaProvider
    {
        public IPQCriteriaProvider GetDefault(AnalysisSettings settings, PQDataSingleRecord rec)
        {
            List<PQCriteria> pqs = new List<PQCriteria>();
            pqs.Add(new PQCriteria(new QuantityInfo(QuantityType.NegativeSequenceCurrentRatio, PhaseType.Undefined, 0, IntervalType.RmsAvg), new UnitInfo(Unit.Percent), 0.0, 0.0, 30.0, 100.0));
            pqs.Add(new PQCriteria(new QuantityInfo(QuantityType.PowerFactor, PhaseType.Totals, 0, IntervalType.RmsAvg), new UnitInfo(Unit.Percent), 0.0, 0.0, 90.0, 100.0));
            pqs.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageTHD, PhaseType.Undefined, 0, IntervalType.THDpercV3Avg), new UnitInfo(Unit.Percent), 0.0, 0.0, 5.0, 100.0));
            return new ListCriteriaProvider(PQStandard.KOREAN, settings, pqs);
        }
    }
}
