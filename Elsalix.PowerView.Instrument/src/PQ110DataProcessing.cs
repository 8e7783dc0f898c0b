/*
 * Supplies the PQ110 scaling, RMS and post-processing objects to DataProcessing; the RMS and
 * post-processing objects are built around whatever scaling instance is passed in.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ110DataProcessing : DataProcessing
    {
        protected override BaseRmsValues GetRmsCalcInstance(BaseScaling scaling)
        {
            return new PQ110RmsValues(scaling);
        }

        protected override BaseScaling GetScalingInstance()
        {
            return new PQ110Scaling();
        }

        protected override PostProcessActions GetPostProcInstance(BaseScaling scaling)
        {
            return new PQ110PostProcessing(scaling);
        }
    }
}
