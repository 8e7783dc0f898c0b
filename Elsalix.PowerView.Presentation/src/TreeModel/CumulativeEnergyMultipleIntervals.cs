/*
 * Wraps each interval of a source set in a cumulative-energy projection, which is then rescaled,
 * through the projection base.
 */
namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class CumulativeEnergyMultipleIntervals : ProjectionMultipleIntervals
    {
        public CumulativeEnergyMultipleIntervals(MultipleIntervals src) : 
            base (src, meas=> new RescaledMeasurement(new CumulativeEnergyValueMeasurement(meas)))
        {
        }
    }
}
