/*
 * Reuses PQ92DataProcessing but swaps in PQ92_529Scaling, which the lazy RmsCalc and
 * PostProcessing then receive.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    class PQ92_529DataProcessing: PQ92DataProcessing
    {
        #region Protected Methods

        protected override BaseScaling GetScalingInstance()
        {
            return new PQ92_529Scaling();
        }

        #endregion
    }
}
