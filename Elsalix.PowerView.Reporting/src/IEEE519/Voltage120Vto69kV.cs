/*
 * Supplies the IEEE 519 current limits for buses from 120 V to 69 kV: five bands of short-circuit
 * ratio, each with an overall TDD limit and five harmonic ranges. All limits are scaled by one
 * multiplier chosen from the report type and percentile, and a fresh list is built on every call.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.IEEE519.Resources;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    internal class Voltage120Vto69kV : IGetTddCriteria
    {
        public Voltage120Vto69kV(double percentile, ReportTypeEnum reportType, ITddCriteriaModifier criteriaModifier)
        {
            _percentile = percentile;
            _reportType = reportType;
            _criteriaModifier = criteriaModifier;
        }

        /// <summary>
        /// Produces the text 120 V &amp;lt; bus voltage &amp;le; 69 kV with localized units; the
        /// entities render as &lt; and ≤ in HTML.
        /// </summary>
        public string GetDescription()
        {
            return Localization.GetValueWithUnit(120, Unit.Volts) + " &lt; " + IEEE519CurrentResources.UBus + " &le; " +
                   Localization.GetValueWithUnit(69, new UnitInfo(Unit.Volts, UnitPrefix.Kilo));
        }

        public IEnumerable<TddLimit> GetCriteria()
        {
            // Weekly reports at exactly the 99th percentile scale limits by 1.5, daily reports by
            // 2 at any percentile, and everything else by 1; example: a weekly report at 95 keeps
            // m = 1.
            double m = 1;

            if (_reportType == ReportTypeEnum.Weekly && _percentile == 99)
            {
                m = 1.5;
            }
            else if (_reportType == ReportTypeEnum.Daily)
            {
                m = 2;
            }

            var criteria = new List<TddLimit>();

            // Harmonic ranges are half-open, so harmonic 11 belongs to [11, 17), and harmonics
            // from 35 upward belong to the last range.
            var limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 4.0 * m),
                new HarmonicLimit(11, 17, 2.0 * m),
                new HarmonicLimit(17, 23, 1.5 * m),
                new HarmonicLimit(23, 35, 0.6 * m),
                new HarmonicLimit(35, int.MaxValue, 0.3 * m)
            };
            // Bands chain end to start, [0, 20), [20, 50), [50, 100), [100, 1000) and [1000, max),
            // so every ratio from 0 upward matches exactly one. Example: a daily report in [20,
            // 50) gets a TDD limit of 16 and a limit of 14 for harmonics 2 to 10.
            criteria.Add(new TddLimit(0, 20, limits, 5.0 * m, _criteriaModifier));

            limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 7.0 * m),
                new HarmonicLimit(11, 17, 3.5 * m),
                new HarmonicLimit(17, 23, 2.5 * m),
                new HarmonicLimit(23, 35, 1.0 * m),
                new HarmonicLimit(35, int.MaxValue, 0.5 * m)
            };
            criteria.Add(new TddLimit(20, 50, limits, 8.0 * m, _criteriaModifier));

            limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 10.0 * m),
                new HarmonicLimit(11, 17, 4.5 * m),
                new HarmonicLimit(17, 23, 4.0 * m),
                new HarmonicLimit(23, 35, 1.5 * m),
                new HarmonicLimit(35, int.MaxValue, 0.7 * m)
            };
            criteria.Add(new TddLimit(50, 100, limits, 12.0 * m, _criteriaModifier));

            limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 12.0 * m),
                new HarmonicLimit(11, 17, 5.5 * m),
                new HarmonicLimit(17, 23, 5.0 * m),
                new HarmonicLimit(23, 35, 2.0 * m),
                new HarmonicLimit(35, int.MaxValue, 1.0 * m)
            };
            criteria.Add(new TddLimit(100, 1000, limits, 15.0 * m, _criteriaModifier));

            limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 15.0 * m),
                new HarmonicLimit(11, 17, 7.0 * m),
                new HarmonicLimit(17, 23, 6.0 * m),
                new HarmonicLimit(23, 35, 2.5 * m),
                new HarmonicLimit(35, int.MaxValue, 1.4 * m)
            };
            criteria.Add(new TddLimit(1000, double.MaxValue, limits, 20.0 * m, _criteriaModifier));

            return criteria;
        }

        /// <summary>
        /// Compared with 99 by exact equality, so 99.0 qualifies but 98.9 or 99.5 does not.
        /// </summary>
        protected readonly double _percentile;

        private readonly ReportTypeEnum _reportType;

        private readonly ITddCriteriaModifier _criteriaModifier;

        public virtual string Section => IEEE519CurrentResources.Sect52;

        public virtual string Standard => IEEE519CurrentResources.IEEE519Stan;
    }
}
