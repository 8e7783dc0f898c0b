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
                yield return new QuantityInfo(QuantityType.ErrorEnergyConsumed, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.ReactiveEnergyConsumed, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.RmsErrorEnergyConsumed, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.RmsReactiveEnergyConsumed, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.ActiveEnergyConsumed, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.RmsActiveEnergyConsumed, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.ApparentEnergyConsumed, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.NReactiveEnergyConsumed, PhaseType.Total, 1);
            }
            else
            {
                // Both branches yield the same eight quantity types in the same order, so a type
                // added to one branch should be added to the other.
                yield return new QuantityInfo(QuantityType.ErrorEnergyConsumed, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.ReactiveEnergyConsumed, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.RmsErrorEnergyConsumed, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.RmsReactiveEnergyConsumed, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.ActiveEnergyConsumed, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.RmsActiveEnergyConsumed, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.ApparentEnergyConsumed, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.NReactiveEnergyConsumed, PhaseType.LineNeutral, 0);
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
                yield return new QuantityInfo(QuantityType.ErrorEnergyGenerated, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.ReactiveEnergyGenerated, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.RMSErrorEnergyGenerated, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.RMSReactiveEnergyGenerated, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.ActiveEnergyGenerated, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.RMSActiveEnergyGenerated, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.ApparentEnergyGenerated, PhaseType.Total, 1);
                yield return new QuantityInfo(QuantityType.NReactiveEnergyGenerated, PhaseType.Total, 1);
            }
            else
            {
                yield return new QuantityInfo(QuantityType.ErrorEnergyGenerated, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.ReactiveEnergyGenerated, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.RMSErrorEnergyGenerated, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.RMSReactiveEnergyGenerated, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.ActiveEnergyGenerated, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.RMSActiveEnergyGenerated, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.ApparentEnergyGenerated, PhaseType.LineNeutral, 0);
                yield return new QuantityInfo(QuantityType.NReactiveEnergyGenerated, PhaseType.LineNeutral, 0);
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
