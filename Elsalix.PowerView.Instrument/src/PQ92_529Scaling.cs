/*
 * Scaling that differs from BaseScaling only by supplying the PQ92_529 clamp data calculator.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    class PQ92_529Scaling: BaseScaling
    {
        protected override IClampDataCalculator GetClampDataCalculator()
        {
            return new PQ92_529ClampDataCalculator();
        }
    }
}
