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
