/*
 * Projects every measurement of a MultipleIntervals source through a
 * DisplacementFactorInDegreesValueMeasurement wrapper.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class DisplacementFactorInDegreesMultipleIntervals : ProjectionMultipleIntervals
    {
        public DisplacementFactorInDegreesMultipleIntervals(MultipleIntervals source):base(source, meas => new DisplacementFactorInDegreesValueMeasurement(meas))
        {
        }
    }
}
