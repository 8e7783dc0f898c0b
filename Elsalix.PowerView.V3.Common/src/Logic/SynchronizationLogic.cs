using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Logic
{
    public class SynchronizationLogic : ISynchronizationLogic
    {
        private readonly Dictionary<string, QuantityType> _synchronization = new Dictionary<string, QuantityType>
        {
            { "1", QuantityType.Voltage },
            { "2", QuantityType.Current }
        };

        /// <summary>
        /// Unlisted codes, "0" among them, fall back to Voltage. A null code throws
        /// ArgumentNullException.
        /// </summary>
        public QuantityType GetSynchronization(string synchronization)
        {
            if (_synchronization.TryGetValue(synchronization, out var quantityType))
            {
                return quantityType;
            }

            return QuantityType.Voltage;
        }

        /// <summary>
        /// Unmapped types give "0". A round trip is therefore not stable: "0" → Voltage → "1".
        /// </summary>
        public string GetSynchronization(QuantityType qType)
        {
            var synchronization = _synchronization.SingleOrDefault(x => x.Value == qType).Key;
            synchronization = synchronization ?? "0";
            return synchronization;
        }
    }
}
