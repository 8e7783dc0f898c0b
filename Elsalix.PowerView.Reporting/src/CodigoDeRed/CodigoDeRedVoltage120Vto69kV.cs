/*
 * Supplies the Codigo de Red harmonic and TDD limits for bus voltages above 120 V up to 69 kV. The
 * limits come as five TddLimit rows, each with five harmonic-order bands. Every limit is
 * multiplied by one factor chosen from the report type and percentile, and the same criteria
 * modifier is passed to each row. Section and Standard supply the labels, and the section text
 * depends on whether the percentile is 95.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.CodigoDeRed.Resources;
using Elsalix.PowerView.Reporting.IEEE519;
using Elsalix.PowerView.Reporting.IEEE519.Resources;
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.CodigoDeRed
{
    internal class CodigoDeRedVoltage120Vto69kV : IGetTddCriteria
    {
        private readonly double _percentile;
        private readonly ReportTypeEnum _reportType;
        private readonly ITddCriteriaModifier _criteriaModifier;

        public CodigoDeRedVoltage120Vto69kV(double percentile, ReportTypeEnum reportType, ITddCriteriaModifier criteriaModifier)
        {
            _percentile = percentile;
            _reportType = reportType;
            _criteriaModifier = criteriaModifier;
        }

        public string Section
        {
            get => GetSectionString();
        }

        private string GetSectionString()
        {
            // Exact double comparison: only a percentile of exactly 95 gets the Codigo section; 99
            // or any other value gets the not-applicable text.
            if(_percentile == 95)
            {
                return CodigoDeRedResources.CodigoTddSection;
            }
            return CodigoDeRedResources.TddSectionNA;
        }

        public string Standard
        {
            get => CodigoDeRedResources.CodigoDeRed;
        }

        public string GetDescription()
        {
            // Joins a 120 V lower bound and a 69 kV upper bound around the localized bus-voltage
            // label with < and ≤. Both bounds are formatted through Localization, the upper one
            // with a kilo prefix.
            return Localization.GetValueWithUnit(120, Unit.Volts) + " < " + IEEE519CurrentResources.UBus + " ≤ " + Localization.GetValueWithUnit(69, new UnitInfo(Unit.Volts, UnitPrefix.Kilo));
        }

        public IEnumerable<TddLimit> GetCriteria()
        {
            // Weekly at percentile 99 gives 1.5, Daily gives 2 at any percentile, and everything
            // else gives 1. For example, a Daily report turns the 20–50 row's first band limit of
            // 7 into 14 and its TDD of 8 into 16.
            double factor = 1;
            if(_reportType == ReportTypeEnum.Weekly && _percentile == 99)
            {
                factor = 1.5;
            }
            else if (_reportType == ReportTypeEnum.Daily)
            {
                factor = 2;
            }

            // New lists are built on every call.
            var retVal = new List<TddLimit>();
            var hc = new List<HarmonicLimit>
            {
                new HarmonicLimit(2, 11, 4 * factor),
                new HarmonicLimit(11, 17, 2 * factor),
                new HarmonicLimit(17, 23, 1.5 * factor),
                new HarmonicLimit(23, 35, 0.6 * factor),
                new HarmonicLimit(35, int.MaxValue, 0.3 * factor)
            };
            // The first two arguments bound each row. Neighbouring rows share their boundaries at
            // 20, 50, 100 and 1000, and the last row runs to double.MaxValue, just as the top
            // harmonic band runs to int.MaxValue.
            retVal.Add(new TddLimit(0, 20, hc, 5 * factor, _criteriaModifier));

            hc = new List<HarmonicLimit>
            {
                new HarmonicLimit(2, 11, 7 * factor),
                new HarmonicLimit(11, 17, 3.5 * factor),
                new HarmonicLimit(17, 23, 2.5 * factor),
                new HarmonicLimit(23, 35, 1 * factor),
                new HarmonicLimit(35, int.MaxValue, 0.5 * factor)
            };
            retVal.Add(new TddLimit(20, 50, hc, 8 * factor, _criteriaModifier));

            hc = new List<HarmonicLimit>
            {
                new HarmonicLimit(2, 11, 10 * factor),
                new HarmonicLimit(11, 17, 4.5 * factor),
                new HarmonicLimit(17, 23, 4 * factor),
                new HarmonicLimit(23, 35, 1.5 * factor),
                new HarmonicLimit(35, int.MaxValue, 0.7 * factor)
            };
            retVal.Add(new TddLimit(50, 100, hc, 12 * factor, _criteriaModifier));

            hc = new List<HarmonicLimit>
            {
                new HarmonicLimit(2, 11, 12 * factor),
                new HarmonicLimit(11, 17, 5.5 * factor),
                new HarmonicLimit(17, 23, 5 * factor),
                new HarmonicLimit(23, 35, 2 * factor),
                new HarmonicLimit(35, int.MaxValue, 1 * factor)
            };
            retVal.Add(new TddLimit(100, 1000, hc, 15 * factor, _criteriaModifier));

            hc = new List<HarmonicLimit>
            {
                new HarmonicLimit(2, 11, 15 * factor),
                new HarmonicLimit(11, 17, 7 * factor),
                new HarmonicLimit(17, 23, 6 * factor),
                new HarmonicLimit(23, 35, 2.5 * factor),
                new HarmonicLimit(35, int.MaxValue, 1.4 * factor)
            };
            retVal.Add(new TddLimit(1000, double.MaxValue, hc, 20 * factor, _criteriaModifier));

            return retVal;
        }
    }
}
