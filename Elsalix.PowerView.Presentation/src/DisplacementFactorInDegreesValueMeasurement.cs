/*
 * Projects a wrapped value measurement through GetDegrees, which turns each power-factor sample
 * into its inverse cosine in degrees, and reports the unit as DegreeReactivePower.
 */
using System;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// This meas. recalculates values to give inverse cosine in degrees.
    /// The formula is Acos(PowerFactor) = AngleInDegrees.
    /// </summary>
    class DisplacementFactorInDegreesValueMeasurement : ProjectionValueMeasurement
    {
        private readonly ValueMeasurement _original;

        public DisplacementFactorInDegreesValueMeasurement(ValueMeasurement meas)
            : base(meas, GetDegrees)
        {
            _original = meas;
        }

        public static double[] GetDegrees(double[] source)
        {
            var arr = new double[source.Length];

            for (int i = 0; i < source.Length; i++)
            {
                if (source[i].IsFinite())
                {
                    // The result is converted from radians to degrees: a sample of 0.5 gives Acos
                    // = π/3, so π/3 / π * 180 = 60. Samples outside [-1, 1] get NaN from
                    // Math.Acos.
                    arr[i] = Math.Acos(source[i]) / Math.PI * 180.0;
                }
                else
                {
                    // Infinite or NaN samples become NaN without going through Acos.
                    arr[i] = Double.NaN;
                }
            }

            return arr;
        }

        public override UnitInfo UnitInfo
        {
            get
            {
                return new UnitInfo(Unit.DegreeReactivePower);
            }


        }
    }

}
