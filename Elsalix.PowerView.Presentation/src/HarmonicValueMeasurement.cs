using System;
using System.Linq;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Harmonic measurement appends the THD value to its data
    /// </summary>
    public class HarmonicValueMeasurement : ProjectionValueMeasurement
    {
        private readonly ValueMeasurement _original;

        public HarmonicValueMeasurement(ValueMeasurement meas)
            : base(meas, AppendThdAsLastValue)
        {
            _original = meas;
        }
        /// <summary>
        /// Sums squares from index 2 on, so indices 0 and 1 are left out; with fewer than three
        /// values the result is 0.
        /// </summary>
        private static double GetThd(double[] harmonics)
        {
            int count = harmonics.Length;
            double res = 0;

            for (int i = 2; i < count; i++)
            {
                double val = harmonics[i];
                res += val * val;
            }

            // The result is a root-sum-square in the same unit as the harmonics, not a ratio to
            // the fundamental.
            return Math.Sqrt(res);
        }

        public static double[] AppendThdAsLastValue(double[] source)
        {
            // One extra slot holds the THD, so the data is one longer than the source, which
            // matches NumberOfSamples.
            var arr = new double[source.Length + 1];

            Array.Copy(source, arr, source.Length);

            arr[source.Length] = GetThd(source);

            return arr;
        }

        public override int NumberOfSamples
        {
            get
            {
                return base.NumberOfSamples + 1;
            }
        }

        public override double Min
        {
            get
            {
                return _original.Min; //Min is only from actual original values, the appended THD is ignored.
            }
        }

        public override double Max
        {
            get
            {
                return _original.Max; //Max is only from actual original values, the appended THD is ignored.
            }
        }
    }
}
