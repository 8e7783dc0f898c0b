/*
 * PQ92 energy handling: BaseEnergy with nothing overridden or added.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ92Energy : BaseEnergy
    {
    }
}
