using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using EnergyDirection = Elsalix.PowerView.Reporting.Common.EnergyDirection;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    /// <summary>
    /// Supplies the single quantity used for maximum power demand, the total active power of the selected
    /// direction.
    /// </summary>
    class WiringBasedMaxPowerDemand : IWiringBasedQuantityInfo
    {
        private readonly PhaseWiring _wiring;
        private readonly EnergyDirection _energyDirection;

        public WiringBasedMaxPowerDemand(PhaseWiring wiring, EnergyDirection energyDirection)
        {
            _wiring = wiring;
            _energyDirection = energyDirection;
        }

        public IEnumerable<IQuantityInfo> GetInfo()
        {
            QuantityType qType;

            // Any direction other than Consumed selects the generated active power.
            if(_energyDirection == EnergyDirection.Consumed)
                qType = QuantityType.ActivePowerPositive;
            else
                qType = QuantityType.ActivePowerNegative;

            var phaseType = PhaseType.Totals;
            int phaseNumber = 0;

            // Same phase selection as the other wiring-based providers: one-wire reads Total phase
            // 1, others the Totals channel with phase number 0.
            if (_wiring == PhaseWiring.OneWire)
            {
                phaseType = PhaseType.Totals;
                phaseNumber = 1;
            }

            yield return new QuantityInfo().SetQuantityType(qType).SetPhaseType(phaseType).SetPhaseNumber(phaseNumber);
        }
    }
}
