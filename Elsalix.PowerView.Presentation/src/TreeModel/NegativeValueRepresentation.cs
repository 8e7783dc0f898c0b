namespace Elsalix.PowerView.Presentation.TreeModel
{
    /// <summary>
    /// Keeps a reference signum array alongside the projection. It reports one extra sample and
    /// reads Min and Max from the first and last values.
    /// </summary>
    public class NegativeValueRepresentation : ProjectionValueMeasurement
    {
        private readonly double[] _referenceSignum;

        public NegativeValueRepresentation(ValueMeasurement.ValueMeasurement meas, double[] referenceSignum) : 
            base(meas, Negative)
        {
            _referenceSignum = referenceSignum;
        }

        private static double[] Negative(double[] source)
        {
            var result = new double[source.Length];
            for (var i = 0; i < source.Length; i++)
            {
                var val = source[i];

                result[i] = val;
            }

            return result;
        }

        public override int NumberOfSamples => base.NumberOfSamples + 1;

        public override double Min => DefaultData[0];

        public override double Max => DefaultData[DefaultData.Length - 1];
    }
}
