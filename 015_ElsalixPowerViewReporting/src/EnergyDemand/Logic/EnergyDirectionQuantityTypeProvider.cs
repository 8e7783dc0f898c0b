using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using System.Collections.Generic;
using EnergyDirection = Elsalix.PowerView.Reporting.Common.EnergyDirection;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    /// <summary>
    /// Lists the energy quantities to read for one energy direction, with phase selection that
    /// depends on the wiring.
    /// </summary>
    class EnergyDirectionQuantityTypeProvider : IWiringBasedQuantityInfo
    {
        private readonly PhaseWiring _wiring;
        private readonly EnergyDirection _energyDirection;

        public EnergyDirectionQuantityTypeProvider(PhaseWiring wiring, EnergyDirection energyDirection)
        {
            _wiring = wiring;
            _energyDirection = energyDirection;
        }

        /// <summary>
        /// One-wire recordings are read as the Total phase with phase number 1; every other wiring
        /// uses LineNeutral with phase number 0.
        /// </summary>
        IEnumerable<IQuantityInfo> GetConsumed()
        {
            if (_wiring == PhaseWiring.OneWire)
            {
                yield return new QuantityInfo(QuantityType.ErrorEnergyConsumed, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.ReactiveEnergyConsumed, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.RmsErrorEnergyConsumed, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.RmsReactiveEnergyConsumed, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.ActiveEnergyPositive, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.RmsActiveEnergyConsumed, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.ApparentEnergyPositive, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.NReactiveEnergyConsumed, PhaseType.Totals, 1);
            }
            else
            {
                // Both branches yield the same eight quantity types in the same order, so a type
                // added to one branch should be added to the other.
                yield return new QuantityInfo(QuantityType.ErrorEnergyConsumed, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.ReactiveEnergyConsumed, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.RmsErrorEnergyConsumed, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.RmsReactiveEnergyConsumed, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.ActiveEnergyPositive, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.RmsActiveEnergyConsumed, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.ApparentEnergyPositive, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.NReactiveEnergyConsumed, PhaseType.Phase, 0);
            }
        }

        /// <summary>
        /// Mirrors GetConsumed for generated energy, with the same phase rules and the same order
        /// of quantity types.
        /// </summary>
        IEnumerable<IQuantityInfo> GetGenerated()
        {
            if (_wiring == PhaseWiring.OneWire)
            {
                yield return new QuantityInfo(QuantityType.ErrorEnergyGenerated, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.ReactiveEnergyGenerated, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.RMSErrorEnergyGenerated, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.RMSReactiveEnergyGenerated, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.ActiveEnergyNegative, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.RMSActiveEnergyGenerated, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.ApparentEnergyNegative, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.NReactiveEnergyGenerated, PhaseType.Totals, 1);
            }
            else
            {
                yield return new QuantityInfo(QuantityType.ErrorEnergyGenerated, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.ReactiveEnergyGenerated, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.RMSErrorEnergyGenerated, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.RMSReactiveEnergyGenerated, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.ActiveEnergyNegative, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.RMSActiveEnergyGenerated, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.ApparentEnergyNegative, PhaseType.Phase, 0);
                yield return new QuantityInfo(QuantityType.NReactiveEnergyGenerated, PhaseType.Phase, 0);
            }
        }

        public IEnumerable<IQuantityInfo> GetInfo()
        {
            // Any direction other than Consumed falls through to the generated list, so this never
            // throws on an unexpected value.
            var list = _energyDirection == EnergyDirection.Consumed ? GetConsumed() : GetGenerated();
            // The lists are lazy iterators, so the quantities are built again each time GetInfo is
            // enumerated.
            foreach(var info in list)
                yield return info;
        }
    }
}
