/*
 * Processes PQ120 data as PQ110 does, swapping only the scaling for PQ120Scaling.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ120DataProcessing : PQ110DataProcessing
    {
        protected override BaseScaling GetScalingInstance()
        {
            return new PQ120Scaling();
        }
    }
}
