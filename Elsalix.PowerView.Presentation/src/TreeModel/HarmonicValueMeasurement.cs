/*
 * Projects a harmonic array by appending the root-sum-square of the entries from index 2 onward as
 * one extra last value. NumberOfSamples grows by one to match. Min and Max come from the
 * unprojected source, so the appended value never widens the reported range.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class HarmonicValueMeasurement : ProjectionValueMeasurement
    {
        /// <summary>
        /// The unprojected source, kept only to answer Min and Max.
        /// </summary>
        private readonly ValueMeasurement.ValueMeasurement _original;

        public HarmonicValueMeasurement(ValueMeasurement.ValueMeasurement meas) : 
            base(meas, AppendThdAsLastValue)
        {
            _original = meas;
        }

        private static double GetThd(IList<double> harmonics)
        {
            var len = harmonics.Count;
            double sum = 0;

            // Starts at index 2, so entries 0 and 1 are left out. With [x, y, 3, 4] the sum is 9 +
            // 16 = 25 and the result is 5. With fewer than three entries the result is 0.
            for(var id = 2; id < len; id ++)
            {
                var val = harmonics[id];
                sum += val*val;
            }

            return Math.Sqrt(sum);
        }

        /// <summary>
        /// Copies every source value unchanged and writes the extra value at index source.Length,
        /// so the result is exactly one longer.
        /// </summary>
        public static double[] AppendThdAsLastValue(double[] source)
        {
            var withThd = new double[source.Length + 1];
            System.Array.Copy(source, withThd, source.Length);
            withThd[source.Length] = GetThd(source);
            return withThd;
        }

        public override int NumberOfSamples => base.NumberOfSamples + 1;

        public override double Min => _original.Min;

        public override double Max => _original.Max;
    }
}
