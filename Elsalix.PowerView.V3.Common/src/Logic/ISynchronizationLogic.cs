/*
 * Converts between a synchronization string and a QuantityType in both directions.
 */
using Elsalix.PowerView.PQ;


namespace Elsalix.PowerView.V3.Common.Logic
{
    public interface ISynchronizationLogic
    {
        QuantityType GetSynchronization(string synchronization);
        string GetSynchronization(QuantityType qType);
    }
}
