namespace Elsalix.PowerView.Presentation.TreeModel
{
    /// <summary>
    /// Multiplies each value by the reference signum at its position, so it shows negative where
    /// the reference is negative. It reports one extra sample and reads Min and Max from the first
    /// and last values.
    /// </summary>
    public class NegativeValueRepresentation : ProjectionValueMeasurement
    {
        private readonly double[] _referenceSignum;

        public NegativeValueRepresentation(ValueMeasurement.ValueMeasurement meas, double[] referenceSignum) : 
            base(meas, source => Negative(source, referenceSignum))
        {
            _referenceSignum = referenceSignum;
        }

        private static double[] Negative(double[] source, double[] referenceSignum)
        {
            var result = new double[source.Length];
            for (var i = 0; i < source.Length; i++)
            {
                var val = source[i];

                result[i] = val * referenceSignum[i];
            }

            return result;
        }

        public override int NumberOfSamples => base.NumberOfSamples + 1;

        public override double Min => DefaultData[0];

        public override double Max => DefaultData[DefaultData.Length - 1];
    }
}
