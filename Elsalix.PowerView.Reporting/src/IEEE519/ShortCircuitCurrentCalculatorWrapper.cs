using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.IEEE519
{
    /// <summary>
    /// Selects how the short-circuit current is obtained from the report's short-current type.
    /// </summary>
    public class ShortCircuitCurrentCalculatorWrapper : IShortCircuitCurrentCalculatorFactory
    {
        private readonly PhaseType _phaseType;

        public ShortCircuitCurrentCalculatorWrapper(PhaseType phaseType)
        {
            _phaseType = phaseType;
        }

        /// <summary>
        /// For the system of the record (see <see cref="GetSystemPhaseType"/>).
        /// </summary>
        public ShortCircuitCurrentCalculatorWrapper(PQDataSingleRecord rec) : this(GetSystemPhaseType(rec))
        {
        }

        /// <summary>
        /// The system the short-circuit current calculator knows (three-phase or single/split-phase):
        /// the record setting's phase type, or, where the setting holds neither (the instrument
        /// parsers leave it unset), the one of the record's wiring.
        /// </summary>
        public static PhaseType GetSystemPhaseType(PQDataSingleRecord rec)
        {
            var phaseType = rec.PQRecordProperties.ActualSettingsUsed.PhaseType;
            if (phaseType == PhaseType.ThreePhase || phaseType == PhaseType.SingleSplit)
                return phaseType;
            return rec.GetPhaseCount() == 3 ? PhaseType.ThreePhase : PhaseType.SingleSplit;
        }

        public IShortCircuitCurrent GetCalculator(ISupportShortCurrent settings)
        {
            if (settings.ShortCurrentType == ShortCurrentType.IscFixed)
            {
                return new ShortCircuitCurrentPredefined(_phaseType, settings.ReportSettingsMaxLoadCurr,
                    settings.ManualIscEntry);
            }

            if (settings.ShortCurrentType == ShortCurrentType.IscLessThan20)
            {
                // A fixed current of 15 is passed as the short-circuit current, so the ratio
                // equals 15 divided by the load current.
                return new ShortCircuitCurrentPredefined(_phaseType, settings.ReportSettingsMaxLoadCurr, 15);
            }

            // Any other type falls through to the transformer-based calculation.
            return new ShortCircuitCurrentCalculator(_phaseType, settings.ReportSettingsBusVoltage,
                settings.ReportSettingsTrafoCapac,
                settings.ReportSettingsTrafoImpedance, settings.ReportSettingsMaxLoadCurr);
        }
    }
}
