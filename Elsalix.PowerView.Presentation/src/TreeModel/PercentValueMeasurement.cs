/*
 * Presents a measurement as a percentage of a reference value: the projection delegate given to
 * ProjectionValueMeasurement divides each value by the reference, multiplies it by 100 and rounds
 * the result to six decimals.
 */
using System;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    /// <summary>
    /// Measurement in percent
    /// </summary>
    public class PercentValueMeasurement : ProjectionValueMeasurement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PercentValueMeasurement"/> class.
        /// </summary>
        /// <param name="meas">Original measurement.</param>
        /// <param name="relativeValue">The relative value - 100%.</param>
        public PercentValueMeasurement(ValueMeasurement.ValueMeasurement meas, double relativeValue)
            : base(meas, new RelativeCalculator(relativeValue).GetRelativeValues)
        {
            // Empty constructor
        }

        /// <summary>
        /// Reported as PerU with no prefix, whatever the source unit was.
        /// </summary>
        public override PQ.UnitInfo UnitInfo
        {
            get { return new PQ.UnitInfo(PQ.Unit.PerU, PQ.UnitPrefix.None); }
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
                double[] relative = new double[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    // Example: reference 230 and value 115 give 115 / 230 × 100 = 50. A reference
                    // of zero yields infinities or NaN.
                    relative[i] = Math.Round(values[i] / _relativeValue * 100, 6);
                }

                return relative;
            }
        }
    }
}
