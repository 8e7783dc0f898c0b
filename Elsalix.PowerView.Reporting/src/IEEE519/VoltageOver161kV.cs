/*
 * Supplies the IEEE 519 current limits for buses above 161 kV: three short-circuit ratio bands,
 * [0, 25), [25, 50) and [50, max). Each band has an overall TDD limit and five harmonic ranges
 * scaled by one multiplier.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.IEEE519.Resources;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    internal class VoltageOver161kV : IGetTddCriteria
    {
        private readonly double _percentile;
        private readonly ReportTypeEnum _reportType;
        private readonly ITddCriteriaModifier _criteriaModifier;

        public VoltageOver161kV(double percentile, ReportTypeEnum reportType, ITddCriteriaModifier criteriaModifier)
        {
            _percentile = percentile;
            _reportType = reportType;
            _criteriaModifier = criteriaModifier;
        }

        /// <summary>
        /// Renders the bound as bus voltage &gt; 161 kV with the localized unit.
        /// </summary>
        public string GetDescription()
        {
            return IEEE519CurrentResources.UBus + " > " +
                   Localization.GetValueWithUnit(161, new UnitInfo(Unit.Volts, UnitPrefix.Kilo));
        }

        /// <summary>
        /// This is an iterator, so bands are built lazily on each enumeration; a caller that stops
        /// at the first match, as GetTddLimits does, never creates the later bands.
        /// </summary>
        public IEnumerable<TddLimit> GetCriteria()
        {
            // Same rule as the lower-voltage criteria: 1.5 for weekly reports at exactly the 99th
            // percentile, 2 for daily reports, and otherwise 1.
            double multiplier = 1;

            if (_reportType == ReportTypeEnum.Weekly && _percentile == 99)
            {
                multiplier = 1.5;
            }
            else if (_reportType == ReportTypeEnum.Daily)
            {
                multiplier = 2;
            }

            var limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 1.0 * multiplier),
                new HarmonicLimit(11, 17, 0.50 * multiplier),
                new HarmonicLimit(17, 23, 0.38 * multiplier),
                new HarmonicLimit(23, 35, 0.15 * multiplier),
                new HarmonicLimit(35, int.MaxValue, 0.10 * multiplier)
            };
            yield return new TddLimit(0, 25, limits, 1.50 * multiplier, _criteriaModifier);

            limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 2.0 * multiplier),
                new HarmonicLimit(11, 17, 1.0 * multiplier),
                new HarmonicLimit(17, 23, 0.75 * multiplier),
                new HarmonicLimit(23, 35, 0.3 * multiplier),
                new HarmonicLimit(35, int.MaxValue, 0.15 * multiplier)
            };
            // Example: a weekly report at 99 gives this band a TDD limit of 2.5 × 1.5 = 3.75 and a
            // limit of 3.0 for harmonics 2 to 10.
            yield return new TddLimit(25, 50, limits, 2.5 * multiplier, _criteriaModifier);

            limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 3.0 * multiplier),
                new HarmonicLimit(11, 17, 1.50 * multiplier),
                new HarmonicLimit(17, 23, 1.15 * multiplier),
                new HarmonicLimit(23, 35, 0.45 * multiplier),
                new HarmonicLimit(35, int.MaxValue, 0.22 * multiplier)
            };

            yield return new TddLimit(50, double.MaxValue, limits, 3.75 * multiplier, _criteriaModifier);
        }

        public virtual string Section => IEEE519CurrentResources.Sect54;

        public virtual string Standard => IEEE519CurrentResources.IEEE519Stan;
    }
}
