/*
 * Lists the four energy quantities read for energy demand in a fixed order: active and fundamental
 * reactive energy, each in both directions. The only input is the wiring, which sets the phase
 * number to 1 for one-wire and 0 otherwise, always on the Totals phase type. Each enumeration
 * builds fresh QuantityInfo objects through the fluent setters.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    class WiringBasedEnergyDemand : IWiringBasedQuantityInfo
    {
        private readonly PhaseWiring _wiring;

        public WiringBasedEnergyDemand(PhaseWiring wiring)
        {
            _wiring = wiring;
        }

        public IEnumerable<IQuantityInfo> GetInfo()
        {
            // These defaults apply to every wiring except one-wire.
            var phaseType = PhaseType.Totals;
            int phaseNumber = 0;

            // One-wire recordings read the Total phase with phase number 1; every other wiring
            // reads the Totals channel with phase number 0 (the sum of the phases).
            if (_wiring == PhaseWiring.OneWire)
            {
                phaseType = PhaseType.Totals;
                phaseNumber = 1;
            }

            yield return new QuantityInfo().SetQuantityType(QuantityType.ActiveEnergyPositive).SetPhaseType(phaseType).SetPhaseNumber(phaseNumber);
            yield return new QuantityInfo().SetQuantityType(QuantityType.ActiveEnergyNegative).SetPhaseType(phaseType).SetPhaseNumber(phaseNumber);
            yield return new QuantityInfo().SetQuantityType(QuantityType.FundamentalReactiveEnergyPositive).SetPhaseType(phaseType).SetPhaseNumber(phaseNumber);
            yield return new QuantityInfo().SetQuantityType(QuantityType.FundamentalReactiveEnergyNegative).SetPhaseType(phaseType).SetPhaseNumber(phaseNumber);
        }
    }
}
