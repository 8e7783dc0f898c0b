/*
 * Maps a synchronization string to a QuantityType.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public interface IPhaseSynchronizationLogic
    {
        QuantityType GetSynchronization(string syncString);
    }
}
