/*
 * Decides which quantities to hide for three-wire and Aron wiring. After the instrument-specific
 * check, voltage-side quantities are kept only as line values and current-side quantities only as
 * phase values. Phase number 0 is dropped for both groups.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.ScalarProcessors.Filters
{
    public class ThreeWireAronFilter : IFilter<QuantityInfo>
    {
        private readonly IInstrumentBasedDependencies _instrumentBasedDependencies;

        public ThreeWireAronFilter(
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
                // Asy, interruption-duration counters and inrush values are excluded on every
                // phase.
                case QuantityType.Asy:
                case QuantityType.MarkCounters_InterruptionDuration:
                    return true;
                
                case QuantityType.InrushArms:
                case QuantityType.InrushAPeak:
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
                            PQConversion.GetQuantityCategory(qInfo.QuantityType) ==
                            QuantityCategory.Power ||
                            PQConversion.GetQuantityCategory(qInfo.QuantityType) == QuantityCategory.Power)
                        {
                            return qInfo.PhaseType == PhaseType.Phase;
                        }

                        // VMag and Capacitance are compared after qualifier and sign are stripped,
                        // so every variant of them is dropped on phases.
                        if ((PQConversion.GetQuantityTypeWithoutQualifierAndSign(qInfo.QuantityType) ==
                             QuantityType.VMag ||
                             PQConversion.GetQuantityTypeWithoutQualifierAndSign(qInfo.QuantityType) == QuantityType.Capacitance) &&
                            qInfo.PhaseType == PhaseType.Phase)
                        {
                            return true;
                        }

                        // Any other type is kept unless the instrument check removed it.
                        return false;
                    }
            }
        }
    }
}
