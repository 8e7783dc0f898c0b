/*
 * Gives the projection base a factory that wraps source measurements in PercentValueMeasurement,
 * each using the same relativeValue.
 */
namespace Elsalix.PowerView.Presentation
{
    public class HarmonicPercentMultipleIntervals : ProjectionMultipleIntervals
    {
        public HarmonicPercentMultipleIntervals(MultipleIntervals src, double relativeValue)
            : base(src, meas => new PercentValueMeasurement(meas, relativeValue))
        {
        }
    }
}
