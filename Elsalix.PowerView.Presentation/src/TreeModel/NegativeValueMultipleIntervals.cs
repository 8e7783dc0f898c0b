/*
 * Wraps each interval of a source set in a sign-applying projection, then in a
 * RescaledMeasurement. All intervals share one referenceSignum array, so each is multiplied by the
 * same per-position signs.
 */
namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class NegativeValueMultipleIntervals : ProjectionMultipleIntervals
    {
        public NegativeValueMultipleIntervals(MultipleIntervals src, double[] referenceSignum) : 
            base (src, measurement=>
                    new RescaledMeasurement(
                        new NegativeValueRepresentation(measurement, referenceSignum)))
        {
        }
    }
}
