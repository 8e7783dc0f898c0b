/*
 * Holds one band of short-circuit ratio with its overall TDD limit and its per-harmonic limits,
 * and renders the band as HTML-escaped text. Harmonic lookups scale the stored limit by the
 * criteria modifier and return a new HarmonicLimit, leaving the stored list unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Reporting.IEEE519.Resources;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    public class TddLimit
    {
        public double CurrentMin { get; }

        public double CurrentMax { get; }

        private readonly List<HarmonicLimit> _harmonicLimits;

        private readonly double _limit;

        private readonly ITddCriteriaModifier _criteriaModifier;

        public TddLimit(double currentMin, double currentMax, List<HarmonicLimit> harmLimits, double tddLimit,
            ITddCriteriaModifier criteriaModifier)
        {
            _harmonicLimits = harmLimits;
            CurrentMax = currentMax;
            _limit = tddLimit;

            _criteriaModifier = criteriaModifier;

            CurrentMin = currentMin;
        }

        /// <summary>
        /// A CurrentMin of 0 or less prints only the upper bound, a CurrentMax of double.MaxValue
        /// prints only the lower bound, and otherwise both are printed.
        /// </summary>
        public string GetCriteriaString()
        {
            if (CurrentMin <= 0)
            {
                return $"{IEEE519CurrentResources.IscDivIl} &lt; {CurrentMax}";
            }

            if (CurrentMax.Equals(double.MaxValue))
            {
                return $"{IEEE519CurrentResources.IscDivIl} &gt; {CurrentMin}";
            }

            return $"{CurrentMin} &le; {IEEE519CurrentResources.IscDivIl} &lt; {CurrentMax}";
        }

        public double GetLimit()
        {
            return _limit;
        }

        /// <summary>
        /// Finds the first range with LowHarmonic ≤ harmNo &lt; HighHarmonic; a harmonic below
        /// every range, such as 1, makes First throw InvalidOperationException.
        /// </summary>
        public HarmonicLimit GetLimit(int harmNo)
        {
            var limit = _harmonicLimits.First(x => x.HighHarmonic > harmNo && x.LowHarmonic <= harmNo);

            var adjLimit = limit.Limit * _criteriaModifier.GetMultiplier(harmNo);

            return new HarmonicLimit(limit.LowHarmonic, limit.HighHarmonic, adjLimit);
        }

        /// <summary>
        /// Equality and the hash use only the two bounds and the overall limit; harmonic lists and
        /// the modifier are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            var tddLimits = obj as TddLimit;

            if (tddLimits == null)
            {
                return false;
            }

            if (CurrentMin.Equals(tddLimits.CurrentMin))
            {
                if (CurrentMax.Equals(tddLimits.CurrentMax))
                {
                    return _limit.Equals(tddLimits._limit);
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            return ((CurrentMin.GetHashCode() * 397) ^ CurrentMax.GetHashCode()) * 397 ^ _limit.GetHashCode();
        }
    }
}
