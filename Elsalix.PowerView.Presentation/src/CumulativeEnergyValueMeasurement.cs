/*
 * Presents a measurement as its running total by passing Cumulative to the base projection as its
 * transform. NumberOfSamples keeps the source count, and Min and Max are read from the two ends of
 * DefaultData.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class CumulativeEnergyValueMeasurement : ProjectionValueMeasurement
    {
        private readonly ValueMeasurement.ValueMeasurement _original;
        public CumulativeEnergyValueMeasurement(ValueMeasurement.ValueMeasurement meas) : base(meas, Cumulative)
        {
            _original = meas;
        }

        /// <summary>
        /// Sums from left to right and adds 0 for NaN or infinite samples, so they repeat the
        /// previous total: [1, NaN, 2, +Inf, 3] gives [1, 1, 3, 3, 6]. An empty source gives an
        /// empty array.
        /// </summary>
        public static double[] Cumulative(double[] source)
        {

            var ret = new double[source.Length];

            double cumulated = 0;
            for (int i = 0; i < source.Length; i++)
            {
                
                cumulated += !double.IsNaN(source[i]) && !double.IsInfinity(source[i]) ? source[i] : 0;
                ret[i] = cumulated;
            }
            return ret;
        }

        /// <summary>
        /// Reports the same number of samples as the source measurement.
        /// </summary>
        public override int NumberOfSamples => base.NumberOfSamples;

        /// <summary>
        /// Min and Max take the first and last entries of DefaultData rather than scanning every
        /// value.
        /// </summary>
        public override double Min => DefaultData[0];
        public override double Max => DefaultData[DefaultData.Length-1];
    }
}
