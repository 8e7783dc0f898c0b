/*
 * Decides which quantities to hide for two-wire wiring. It combines the instrument rules with
 * hardware rules that decide whether voltage harmonics, THD and signalling are restricted. The
 * order is the instrument check, a phase-based pre-filter, then a switch on quantity type. Each
 * step can return early, and anything that reaches the end is kept.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class TwoWireFilter : IFilter<QuantityInfo>
    {
        private readonly HardwareBasedDependencies _dependencyFilter;
        private readonly IInstrumentBasedDependencies _instrumentBasedDependencies;

        public TwoWireFilter(IInstrumentBasedDependencies instrumentBasedDependencies,
            HardwareBasedDependencies dependencyFilter)
        {
            _dependencyFilter = dependencyFilter;
            _instrumentBasedDependencies = instrumentBasedDependencies;
        }

        public bool ShouldBeExcluded(QuantityInfo qInfo)
        {
            if (_instrumentBasedDependencies.ChannelToRemove(qInfo))
            {
                return true;
            }

            if (qInfo.PhaseType == PhaseType.Phase)
            {
                if (qInfo.PhaseNumber == 3)
                {
                    return true;
                }
            }
            else if (qInfo.PhaseType == PhaseType.Line)
            {
                if (qInfo.PhaseNumber == 2 || qInfo.PhaseNumber == 3)
                {
                    return true;
                }

                if (qInfo.PhaseNumber == 1 &&
                    (qInfo.QuantityType == QuantityType.CurrentHarmonic ||
                     qInfo.QuantityType == QuantityType.CurrentInterHarmonic ||
                     qInfo.QuantityType == QuantityType.CurrentTHD))
                {
                    return true;
                }
            }
            else
            {
                // For other phase types, such as totals, any quantity whose enum name contains
                // "Sequence" is excluded. The match is by name, so renaming an enum member changes
                // the result.
                if (qInfo.QuantityType.ToString().Contains("Sequence"))
                {
                    return true;
                }
            }

            switch (qInfo.QuantityType)
            {
                case QuantityType.CurrentHarmonic:
                case QuantityType.CurrentInterHarmonic:
                    return qInfo.PhaseType == PhaseType.Line;

                case QuantityType.VoltageHarmonic:
                case QuantityType.VoltageInterHarmonic:
                    // The voltage rule applies only when the hardware dependency asks for it.
                    // Otherwise break leads to the final return false and the value is kept.
                    if (_dependencyFilter.ExcludeHarmonics())
                    {
                        return qInfo.PhaseType == PhaseType.Line;
                    }

                    break;

                case QuantityType.VoltageTHD:
                    if (_dependencyFilter.ExcludeThd())
                    {
                        return qInfo.PhaseType == PhaseType.Line;
                    }

                    break;

                case QuantityType.Signalling_neutral:
                    if (_dependencyFilter.ExcludeSignalling())
                    {
                        // For example, with signalling restricted, neutral signalling on phase 1
                        // or 2 is kept, while on phase 0, phase 3 or any line it is excluded.
                        return qInfo.PhaseType == PhaseType.Line || qInfo.PhaseNumber == 0 || qInfo.PhaseNumber == 3;
                    }

                    break;
                case QuantityType.Us:
                case QuantityType.Um:
                case QuantityType.Un:
                    return qInfo.PhaseType == PhaseType.Line || qInfo.PhaseNumber == 0;
            }

            return false;
        }
    }
}
