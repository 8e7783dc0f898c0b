/*
 * Wraps each interval of a source set in a projection that appends one computed value after the
 * harmonics.
 */
namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class HarmonicMultipleIntervals : ProjectionMultipleIntervals
    {
        public HarmonicMultipleIntervals(MultipleIntervals src) : 
            base(src, measurement => new HarmonicValueMeasurement(measurement))
        {
        }
    }
}
