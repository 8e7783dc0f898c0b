/*
 * Decides which quantities to hide for three-wire inverter wiring. The rules match the
 * three-wire/Aron quantity filter, except that inrush quantities are not excluded outright and
 * instead reach the default branch. The instrument-specific check runs first, then a switch on
 * quantity type.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class ThreeWireInverterFilter : IFilter<QuantityInfo>
    {
        private readonly IInstrumentBasedDependencies _instrumentBasedDependencies;

        public ThreeWireInverterFilter(
            IInstrumentBasedDependencies instrumentBasedDependencies)
        {
            _instrumentBasedDependencies = instrumentBasedDependencies;
        }

        public bool ShouldBeExcluded(QuantityInfo qInfo)
        {
            if (_instrumentBasedDependencies.ChannelToRemove(qInfo))
            {
                return true;
            }

            switch (qInfo.QuantityType)
            {
                // These two types are excluded on every phase.
                case QuantityType.Asy:
                case QuantityType.MarkCounters_InterruptionDuration:
                    return true;
                case QuantityType.VoltageHarmonic:
                case QuantityType.VoltageInterHarmonic:
                case QuantityType.VoltageUnsymmetry:
                case QuantityType.Na:
                case QuantityType.PhiU:
                case QuantityType.AphiU:
                case QuantityType.VoltageTHD:
                case QuantityType.Us:
                case QuantityType.Um:
                case QuantityType.Un:
                case QuantityType.Signalling_neutral:
                case QuantityType.Flicker_tau50:
                case QuantityType.Flicker_tau20:
                    return qInfo.PhaseType == PhaseType.Phase || qInfo.PhaseNumber == 0;
                case QuantityType.CurrentHarmonic:
                case QuantityType.CurrentInterHarmonic:
                case QuantityType.CurrentUnsymmetry:
                case QuantityType.WaveShape_distortion_I:
                case QuantityType.PhiI:
                case QuantityType.AphiI:
                case QuantityType.CurrentTHD:
                    return qInfo.PhaseType == PhaseType.Line || qInfo.PhaseNumber == 0;
                default:
                    {
                        // Energy and power quantities drop per-phase values and keep line and
                        // totals values.
                        if (PQConversion.GetQuantityCategory(qInfo.QuantityType) == QuantityCategory.Energy ||
                            PQConversion.GetQuantityCategory(qInfo.QuantityType) == QuantityCategory.Power ||
                            PQConversion.GetQuantityCategory(qInfo.QuantityType) == QuantityCategory.Power)
                        {
                            return qInfo.PhaseType == PhaseType.Phase;
                        }

                        // Types are reduced to their base type before the comparison, so every
                        // qualified or signed variant of VMag or Capacitance is dropped on phases.
                        if ((PQConversion.GetQuantityTypeWithoutQualifierAndSign(qInfo.QuantityType) ==
                             QuantityType.VMag ||
                             PQConversion.GetQuantityTypeWithoutQualifierAndSign(qInfo.QuantityType) ==
                             QuantityType.Capacitance) &&
                            qInfo.PhaseType == PhaseType.Phase)
                        {
                            return true;
                        }

                        return false;
                    }
            }
        }
    }
}
