/*
 * Wraps every measurement of a MultipleIntervals source in a running-sum projection, then in a
 * RescaledMeasurement.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class CumulativeEnergyMultipleIntervals : ProjectionMultipleIntervals
    {
        public CumulativeEnergyMultipleIntervals(MultipleIntervals src) : base(src, meas => new RescaledMeasurement(new CumulativeEnergyValueMeasurement(meas)))
        {
        }
    }
}
