/*
 * Supplies the DataProcessing base with PQ100 scaling, RMS and post-processing objects. Each call
 * builds a fresh instance, and the RMS and post-processing objects receive the scaling object they
 * are given.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    class PQ100DataProcessing: DataProcessing
    {
        #region Scaling
        protected override BaseScaling GetScalingInstance()
        {
            return new PQ100Scaling();
        }
        #endregion

        #region RMS values
        protected override BaseRmsValues GetRmsCalcInstance(BaseScaling scaling)
        {
           return new PQ100RmsValues(scaling);
        }
        #endregion

        #region Post processing
        protected override PostProcessActions GetPostProcInstance(BaseScaling scaling)
        {
            return new PQ100PostProcessing(scaling);
        }
        #endregion
    }
}
