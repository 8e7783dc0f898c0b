/*
 * A projected measurement that reports one more sample than its base and takes Min and Max from
 * the first and last values, so they are right only when values never decrease.
 */
namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class CumulativeEnergyValueMeasurement : ProjectionValueMeasurement
    {
        public override int NumberOfSamples => base.NumberOfSamples + 1;

        public override double Min => DefaultData[0];

        public override double Max  => DefaultData[DefaultData.Length - 1];
    }
}
