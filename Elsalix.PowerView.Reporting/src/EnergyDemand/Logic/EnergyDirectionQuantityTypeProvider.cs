/*
 * Lists which measured power quantities to load for average demand, depending on wiring and energy
 * direction. GetInfo picks the positive set for Consumed and the negative set for anything else.
 * Both sets carry the same eight quantities in the same order and differ only in sign, while the
 * wiring changes only the phase number. The list covers the six quantities the generated
 * precalculation returns, plus the two fundamental apparent power quantities it uses as divisors
 * for harmonic pollution and load unbalance.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using System.Collections.Generic;
using EnergyDirection = Elsalix.PowerView.Reporting.Common.EnergyDirection;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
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
        /// uses the Totals channel with phase number 0 (the sum of the phases).
        /// </summary>
        IEnumerable<IQuantityInfo> GetConsumed()
        {
            if (_wiring == PhaseWiring.OneWire)
            {
                yield return new QuantityInfo(QuantityType.ActivePowerPositive, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.FundamentalActivePowerPositive, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.FundamentalReactivePowerInductivePositive, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.FundamentalReactivePowerCapacitivePositive, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.UnbalancedFundamentalApparentPowerPositive, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.ApparentReactivePowerPositive, PhaseType.Totals, 1);
                // The effective fundamental apparent power is the harmonic pollution divisor for
                // every wiring other than one-wire.
                yield return new QuantityInfo(QuantityType.FundamentalApparentPowerEffectivePositive, PhaseType.Totals, 1);
                // The plain fundamental apparent power is the pollution divisor for one-wire and
                // the load unbalance divisor.
                yield return new QuantityInfo(QuantityType.FundamentalApparentPowerPositive, PhaseType.Totals, 1);
            }
            else
            {
                yield return new QuantityInfo(QuantityType.ActivePowerPositive, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.FundamentalActivePowerPositive, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.FundamentalReactivePowerInductivePositive, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.FundamentalReactivePowerCapacitivePositive, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.UnbalancedFundamentalApparentPowerPositive, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.ApparentReactivePowerPositive, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.FundamentalApparentPowerEffectivePositive, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.FundamentalApparentPowerPositive, PhaseType.Totals, 0);
            }
        }

        /// <summary>
        /// Mirrors GetConsumed with the Negative quantity types and the same phase selection: phase
        /// number 1 for one-wire, 0 otherwise.
        /// </summary>
        IEnumerable<IQuantityInfo> GetGenerated()
        {
            if (_wiring == PhaseWiring.OneWire)
            {
                yield return new QuantityInfo(QuantityType.ActivePowerNegative, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.FundamentalActivePowerNegative, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.FundamentalReactivePowerInductiveNegative, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.FundamentalReactivePowerCapacitiveNegative, PhaseType.Totals, 1);
                // Numerator of the load unbalance percentage in AvgDemandPrecalcGenerated.
                yield return new QuantityInfo(QuantityType.UnbalancedFundamentalApparentPowerNegative, PhaseType.Totals, 1);
                // Numerator of the harmonic pollution percentage.
                yield return new QuantityInfo(QuantityType.ApparentReactivePowerNegative, PhaseType.Totals, 1);
                yield return new QuantityInfo(QuantityType.FundamentalApparentPowerEffectiveNegative, PhaseType.Totals, 1);
                // Denominator of the load unbalance percentage, and of harmonic pollution for
                // one-wire.
                yield return new QuantityInfo(QuantityType.FundamentalApparentPowerNegative, PhaseType.Totals, 1);
            }
            else
            {
                yield return new QuantityInfo(QuantityType.ActivePowerNegative, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.FundamentalActivePowerNegative, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.FundamentalReactivePowerInductiveNegative, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.FundamentalReactivePowerCapacitiveNegative, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.UnbalancedFundamentalApparentPowerNegative, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.ApparentReactivePowerNegative, PhaseType.Totals, 0);
                // The harmonic pollution divisor for every wiring except one-wire.
                yield return new QuantityInfo(QuantityType.FundamentalApparentPowerEffectiveNegative, PhaseType.Totals, 0);
                yield return new QuantityInfo(QuantityType.FundamentalApparentPowerNegative, PhaseType.Totals, 0);
            }
        }

        public IEnumerable<IQuantityInfo> GetInfo()
        {
            // Any direction other than Consumed, including values with no case of their own, falls
            // through to the generated set. Nothing is built until the result is enumerated.
            var list = _energyDirection == EnergyDirection.Consumed ? GetConsumed() : GetGenerated();
            foreach(var info in list)
                yield return info;
        }
    }
}
