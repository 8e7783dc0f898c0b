/*
 * Declares the PQ110 native layer, adding nothing to PQ100Native.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ110Native : PQ100Native
    {

    }
}
