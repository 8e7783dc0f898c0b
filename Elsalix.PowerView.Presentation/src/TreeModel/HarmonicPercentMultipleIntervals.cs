/*
 * Wraps each interval of a source set in a PercentValueMeasurement built with the same
 * relativeValue, through the projection base.
 */
namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class HarmonicPercentMultipleIntervals : ProjectionMultipleIntervals
    {
        public HarmonicPercentMultipleIntervals(MultipleIntervals src, double relativeValue) :
            base(src, measurement => new PercentValueMeasurement(measurement, relativeValue))
        {
        }
    }
}
