/*
 * Gives the projection base a factory that wraps each source measurement in a
 * HarmonicValueMeasurement.
 */
namespace Elsalix.PowerView.Presentation
{
    public class HarmonicMultipleIntervals : ProjectionMultipleIntervals
    {
        public HarmonicMultipleIntervals(MultipleIntervals src)
            : base(src, meas => new HarmonicValueMeasurement(meas))
        {
        }    
    }
}
