/*
 * Projects a measurement's values through arccosine into degrees and reports the degrees unit
 * instead of the source unit.
 */
using System;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    internal class
        DisplacementFactorInDegreesValueMeasurement : ProjectionValueMeasurement
    {
        public DisplacementFactorInDegreesValueMeasurement(ValueMeasurement.ValueMeasurement meas) : base(meas, GetDegrees) { }

        private static double[] GetDegrees(double[] source)
        {
            var result = new double[source.Length];
            for (var i = 0; i < source.Length; i++)
            {
                // Non-finite inputs become NaN. A finite value outside [-1, 1] also gives NaN from
                // Math.Acos. For example, 0.5 gives 1.047 rad, which is 60°, and 1 gives 0°.
                if (source[i].IsFinite())
                {
                    result[i] = Math.Acos(source[i]) / Math.PI * 180;
                }
                else
                {
                    result[i] = double.NaN;
                }
            }

            return result;
        }

        public override UnitInfo UnitInfo => new UnitInfo(Unit.Degrees);
    }
}
