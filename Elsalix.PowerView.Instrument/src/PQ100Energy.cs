/*
 * Adds nothing to BaseEnergy, so PQ100 energy handling is inherited unchanged.
 */
using Elsalix.PowerView;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    class PQ100Energy : BaseEnergy
    {
    }

}
