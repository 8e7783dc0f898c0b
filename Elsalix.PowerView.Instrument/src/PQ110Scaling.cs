/*
 * Declares PQ110 scaling, which adds nothing to the PQ100Scaling behavior.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class PQ110Scaling : PQ100Scaling
    {
    }
}
