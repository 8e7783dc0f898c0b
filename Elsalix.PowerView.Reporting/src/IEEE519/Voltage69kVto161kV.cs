/*
 * Supplies the current-distortion limit table for buses above 69 kV up to 161 kV. The TDD criteria
 * provider creates it with a percentile, report type and modifier, and the TDD calculator walks
 * GetCriteria to find the band whose half-open ratio range holds the short-circuit ratio. Each
 * GetCriteria call builds new limit objects, all scaled by one multiplier chosen from the report
 * type and percentile. GetDescription supplies the voltage-range text for the report.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.IEEE519.Resources;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    /// <summary>
    /// Limit table for buses above 69 kV up to 161 kV. The values are roughly half of those in the
    /// lower-voltage table.
    /// </summary>
    internal class Voltage69kVto161kV : IGetTddCriteria
    {
        /// <summary>
        /// The percentile only matters when it equals 99 exactly, so 99 gives the weekly multiplier
        /// of 1.5 but 98.9 gives 1.
        /// </summary>
        private readonly double _percentile;
        private readonly ReportTypeEnum _reportType;
        private readonly ITddCriteriaModifier _criteriaModifier;

        public Voltage69kVto161kV(double percentile, ReportTypeEnum reportType, ITddCriteriaModifier criteriaModifier)
        {
            _percentile = percentile;
            _reportType = reportType;
            _criteriaModifier = criteriaModifier;
        }

        /// <summary>
        /// The text uses the HTML entities for "&lt;" and "≤", matching the provider's rule that 69
        /// kV itself is excluded and 161 kV is included.
        /// </summary>
        public string GetDescription()
        {
            return Localization.GetValueWithUnit(69, new UnitInfo(Unit.Volts, UnitPrefix.Kilo)) + " &lt; " +
                   IEEE519CurrentResources.UBus + " &le; " +
                   Localization.GetValueWithUnit(161, new UnitInfo(Unit.Volts, UnitPrefix.Kilo));
        }

        public IEnumerable<TddLimit> GetCriteria()
        {
            // Same multiplier rules as the other voltage tables: Daily gives 2, Weekly at the 99th
            // percentile gives 1.5, and everything else gives 1.
            double m = 1;

            // The Weekly check comes first, and Daily ignores the percentile, so a Daily report at
            // the 95th percentile still gets 2.
            if (_reportType == ReportTypeEnum.Weekly && _percentile == 99)
            {
                m = 1.5;
            }
            else if (_reportType == ReportTypeEnum.Daily)
            {
                m = 2;
            }

            // The whole list is built on each call, so enumerating the result twice yields the
            // same TddLimit objects, unlike the lazily yielded table above 161 kV.
            var criteria = new List<TddLimit>();

            // Harmonic ranges are contiguous and half-open from order 2 upward, with the last
            // range open-ended.
            var limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 2.0 * m),
                new HarmonicLimit(11, 17, 1.0 * m),
                new HarmonicLimit(17, 23, 0.75 * m),
                new HarmonicLimit(23, 35, 0.3 * m),
                new HarmonicLimit(35, int.MaxValue, 0.15 * m)
            };
            // Ratio bands run 0, 20, 50, 100, 1000, with no gaps, up to double.MaxValue.
            criteria.Add(new TddLimit(0, 20, limits, 2.5 * m, _criteriaModifier));

            // A new list is assigned rather than the old one cleared, so each TddLimit keeps the
            // list it was given.
            limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 3.5 * m),
                new HarmonicLimit(11, 17, 1.75 * m),
                new HarmonicLimit(17, 23, 1.25 * m),
                new HarmonicLimit(23, 35, 0.5 * m),
                new HarmonicLimit(35, int.MaxValue, 0.25 * m)
            };
            criteria.Add(new TddLimit(20, 50, limits, 4.0 * m, _criteriaModifier));

            limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 5.0 * m),
                new HarmonicLimit(11, 17, 2.25 * m),
                new HarmonicLimit(17, 23, 2.0 * m),
                new HarmonicLimit(23, 35, 0.75 * m),
                new HarmonicLimit(35, int.MaxValue, 0.35 * m)
            };
            criteria.Add(new TddLimit(50, 100, limits, 6.0 * m, _criteriaModifier));

            limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 6.0 * m),
                new HarmonicLimit(11, 17, 2.75 * m),
                new HarmonicLimit(17, 23, 2.5 * m),
                new HarmonicLimit(23, 35, 1.0 * m),
                new HarmonicLimit(35, int.MaxValue, 0.5 * m)
            };
            criteria.Add(new TddLimit(100, 1000, limits, 7.5 * m, _criteriaModifier));

            limits = new List<HarmonicLimit>()
            {
                new HarmonicLimit(2, 11, 7.5 * m),
                new HarmonicLimit(11, 17, 3.5 * m),
                new HarmonicLimit(17, 23, 3.0 * m),
                new HarmonicLimit(23, 35, 1.25 * m),
                new HarmonicLimit(35, int.MaxValue, 0.7 * m)
            };
            // Example: a Daily report with a ratio of 1500 lands in this band, so its TDD limit is
            // 10 * 2 = 20.
            criteria.Add(new TddLimit(1000, double.MaxValue, limits, 10.0 * m, _criteriaModifier));

            return criteria;
        }

        /// <summary>
        /// Section is virtual, so a derived table can report another section.
        /// </summary>
        public virtual string Section => IEEE519CurrentResources.Sect53;

        public virtual string Standard => IEEE519CurrentResources.IEEE519Stan;
    }
}
