/*
 * Decides which quantities to hide for one-wire wiring, where phase 1 is the only phase shown. The
 * checks run in a fixed order and the first match decides: phases 2 and 3, then
 * instrument-specific removals, then a switch on quantity type.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class OneWireFilter : IFilter<QuantityInfo>
    {
        private readonly IInstrumentBasedDependencies _instrumentBasedDependencies;

        public OneWireFilter(IInstrumentBasedDependencies instrumentBasedDependencies)
        {
            _instrumentBasedDependencies = instrumentBasedDependencies;
        }

        public bool ShouldBeExcluded(QuantityInfo qInfo)
        {
            // Phases 1 and 0 pass this check; a phase-2 voltage, for example, is excluded before
            // any other rule is consulted.
            if (qInfo.PhaseType == PhaseType.Phase)
            {
                if (qInfo.PhaseNumber == 2 || qInfo.PhaseNumber == 3)
                {
                    return true;
                }
            }

            if (_instrumentBasedDependencies.ChannelToRemove(qInfo))
            {
                return true;
            }

            switch (qInfo.QuantityType)
            {
                case QuantityType.Us:
                case QuantityType.Um:
                case QuantityType.Un:
                    // Phase 0 is excluded here as well as lines, so phase 1 is the only value left
                    // for these quantities.
                    return qInfo.PhaseType == PhaseType.Line || qInfo.PhaseNumber == 0;

                // These mark counters and Asy are excluded on every phase.
                case QuantityType.MarkCounters_ToNormal:
                case QuantityType.Asy:
                case QuantityType.MarkCounters_SwellRms:
                case QuantityType.MarkCounters_DipRms:
                case QuantityType.MarkCounters_DipDuration:
                case QuantityType.MarkCounters_InterruptionRms:
                case QuantityType.MarkCounters_InterruptionDuration:
                case QuantityType.MarkCounters_RvcRms:
                case QuantityType.MarkCounters_RvcMmr:
                case QuantityType.MarkCounters_Transient:
                    return true;


                default:
                    // Energy and power-factor quantities hide only totals and keep line values.
                    // Every other type hides line values and keeps totals.
                    if (PQConversion.GetQuantityCategory(qInfo.QuantityType) == QuantityCategory.Energy)
                    {
                        return qInfo.PhaseType == PhaseType.Totals;
                    }

                    if (PQConversion.GetQuantityCategory(qInfo.QuantityType) == QuantityCategory.PowerFactor)
                    {
                        return qInfo.PhaseType == PhaseType.Totals;
                    }

                    return qInfo.PhaseType == PhaseType.Line;
            }
        }
    }
}
