/*
 * A clamp data calculator that differs from its base only by answering false to
 * ShouldMultiply_mA_x10.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    class PQ92_529ClampDataCalculator: BaseClampDataCalculator
    {
        protected override bool ShouldMultiply_mA_x10
        {
            get { return false; } 
        }
    }
}
