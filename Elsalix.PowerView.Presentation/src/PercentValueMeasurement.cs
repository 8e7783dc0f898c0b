/*
 * Presents a measurement as a percentage of a reference value. The base projection class applies
 * RelativeCalculator to the original values, and the unit is always reported as percent with no
 * prefix.
 */
using System;

using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class PercentValueMeasurement : ProjectionValueMeasurement
    {
        public PercentValueMeasurement(ValueMeasurement meas, double relativeValue)
            : base(meas, new RelativeCalculator(relativeValue).GetRelativeValues)
        {
        }

        public override UnitInfo UnitInfo
        {
            get
            {
                return new UnitInfo(Unit.Percent, UnitPrefix.None);
            }
        }

        public override string Name
        {
            get { return Localization.GetSymbolPhaseUnitInterval(this); }
        }

        private class RelativeCalculator
        {
            private readonly double _relativeValue;

            public RelativeCalculator(double relativeValue)
            {
                _relativeValue = relativeValue;
            }

            public double[] GetRelativeValues(double[] values)
            {
                var result = new double[values.Length];
                for (var i = 0; i < values.Length; i++)
                {
                    // Divides by the reference, scales by 100 and rounds to six decimals, so 115
                    // against 230 gives 50; a reference of 0 yields infinity or NaN through double
                    // division.
                    result[i] = Math.Round(((values[i] / _relativeValue) * 100), 6);
                }
                return result;
            }
        }
    }
}
