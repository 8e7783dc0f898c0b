/*
 * Supplies PQ92-specific scaling, RMS-value and post-processing objects to the shared
 * DataProcessing pipeline; the RMS and post-processing objects are each given a scaling object.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ92DataProcessing : DataProcessing
    {
        protected override BaseRmsValues GetRmsCalcInstance(BaseScaling scaling)
        {
            return new PQ92RmsValues(scaling);
        }

        protected override BaseScaling GetScalingInstance()
        {
            return new PQ92Scaling();
        }

        protected override PostProcessActions GetPostProcInstance(BaseScaling scaling)
        {
            return new PQ92PostProcessing(scaling);
        }
    }
}
