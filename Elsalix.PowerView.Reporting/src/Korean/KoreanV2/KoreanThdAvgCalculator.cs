using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.VoltageQuality;

namespace Elsalix.PowerView.Reporting.Korean.KoreanV2
{
    /// <summary>
    /// Averages the voltage THD of each phase over the record and checks the averages against the
    /// voltage THD criterion, measured as that criterion's interval values.
    /// </summary>
    public class KoreanThdAvgCalculator
    {
        private readonly QualityCalculator _calc;
        private readonly IPQCriteriaProvider _criteria;

        public KoreanThdAvgCalculator(QualityCalculator calc, IPQCriteriaProvider criteria)
        {
            _calc = calc;
            _criteria = criteria;
        }

        /// <summary>Average THD per phase number (1 to 3); NaN where the phase has no data.</summary>
        public IList<KeyValuePair<int, double>> Values { get; private set; } = new List<KeyValuePair<int, double>>();

        /// <summary>True when every phase with data stays at or below the limit and one phase at least has data.</summary>
        public bool IsAppropriate { get; private set; }

        public void Calculate(PhaseType phaseType)
        {
            var criterion = _criteria.List?.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.VoltageTHD);
            if (criterion == null)
            {
                Values = new List<KeyValuePair<int, double>>();
                IsAppropriate = false;
                return;
            }

            Values = Enumerable.Range(1, 3)
                .Select(phase => new KeyValuePair<int, double>(phase,
                    _calc.CalculateAvg(phase, QuantityType.VoltageTHD, criterion.QuantityInfo.IntervalType, phaseType)))
                .ToList();
            var measured = Values.Where(x => !double.IsNaN(x.Value)).ToList();
            IsAppropriate = measured.Count > 0 && measured.All(x => x.Value <= criterion.MaxThreshold);
        }
    }
}
