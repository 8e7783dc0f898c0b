using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public class PhaseSynchronizationLogic : IPhaseSynchronizationLogic
    {
        public QuantityType GetSynchronization(string syncString)
        {
            // Only "2" maps to Current. Any other string, including null, gives Voltage.
            return syncString != "2" ? QuantityType.Voltage : QuantityType.Current;
        }
    }
}
