/*
 * Holds the settings for one report: logos, nominal values and, per section (voltage, frequency
 * over 15 minutes, one minute and a day, flicker, harmonics, interrupts), an include flag, a
 * session number, a unit compensation and, for some sections, an operating condition or
 * compensation mode. The constructor takes the nominal voltage, turns every section on, points
 * each at session 1 and sets the default modes. It then derives the harmonics operating condition
 * and the interrupt criteria from voltage bands. The attributes on each property give it a
 * category, display name, description and Browsable visibility.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Elsalix.PowerView.Reporting.Evmeno.Page3;
using Elsalix.PowerView.Reporting.Evmeno.Page9;
using Image = System.Drawing.Image;

namespace Elsalix.PowerView.Reporting.Evmeno.Intro
{
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Global")]
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class ReportCriteria
    {
        #region Init

        /// <summary>
        /// NominalVoltage must be assigned before the two Set calls at the end, because both read
        /// it. Properties not assigned here keep their type defaults: the logos are null,
        /// NominalFrequency and every unit compensation are 0, and OperatingConditionF15Min and
        /// OperatingConditionInterrupts hold their enum's default value.
        /// </summary>
        public ReportCriteria(float nominalVoltage)
        {
            NominalVoltage = nominalVoltage;
            SessionNumber = 1;
            SessionNumberF15Min = 1;
            SessionNumberF1Min = 1;
            SessionNumberFDaily = 1;
            SessionNumberHarm = 1;
            SessionNumberInterrupts = 1;
            SessionNumberPst = 1;

            OperatingCondition = OperatingCondition.Urban;
            Ep = EpMode.Automatic;
            EpF15Min = EpMode.Automatic;

            IncludeFreq15Min = true;
            IncludeVoltage = true;
            IncludeFreq1Min = true;
            IncludeFDaily = true;
            IncludeFlickerSeverity = true;
            IncludeHarmonics = true;
            IncludeHarmonics = true;
            IncludeInterrupts = true;

            OperatingConditionFDaily = OperatingConditionFDaily.Nonisolated;
            // AltaYMuy here is only a fallback, because SetHarmonicsOperatingCondition below
            // replaces it for any ordinary voltage. It survives only when NominalVoltage is NaN,
            // where every band comparison is false.
            OperatingConditionHarm = OperatingConditionHarm.AltaYMuy;
            // Starts empty, so InterruptConfig is non-null right after construction.
            InterruptConfig = new Page9FaultsCollection();
            
            // Both calls run only here and nothing else recalculates them, so later changes to
            // NominalVoltage leave CriteriaInterrupts and OperatingConditionHarm as first derived.
            SetInterruptsCriteria();
            SetHarmonicsOperatingCondition();
        }

        /// <summary>
        /// Maps NominalVoltage onto two harmonics conditions: below 50000 gives MediaYBaya, because
        /// the lower two bands share it, and 50000 or more gives AltaYMuy. For example, 20000 takes
        /// the second branch and yields MediaYBaya, while 132000 takes the third and yields
        /// AltaYMuy.
        /// </summary>
        private void SetHarmonicsOperatingCondition()
        {
            if (NominalVoltage < 1000)
            {
                OperatingConditionHarm = OperatingConditionHarm.MediaYBaya;
            }
            else if (1000 <= NominalVoltage && NominalVoltage < 50000)
            {
                OperatingConditionHarm = OperatingConditionHarm.MediaYBaya;
            }
            else if (50000 <= NominalVoltage && NominalVoltage < 230000)
            {
                OperatingConditionHarm = OperatingConditionHarm.AltaYMuy;
            }
            else if (230000 <= NominalVoltage)
            {
                OperatingConditionHarm = OperatingConditionHarm.AltaYMuy;
            }
        }

        /// <summary>
        /// Maps NominalVoltage onto four interrupt criteria, with each lower bound inclusive: under
        /// 1000 is Baja, 1000 to under 50000 is Media, 50000 to under 230000 is Alta, and 230000
        /// and up is MuyAlta. For example, 400 gives Baja and exactly 50000 gives Alta. For NaN no
        /// branch matches, and CriteriaInterrupts keeps its default.
        /// </summary>
        private void SetInterruptsCriteria()
        {
            if (NominalVoltage < 1000)
            {
                CriteriaInterrupts = CriteriaInterrupts.Baja;
            }
            else if (1000 <= NominalVoltage && NominalVoltage < 50000)
            {
                CriteriaInterrupts = CriteriaInterrupts.Media;
            }
            else if (50000 <= NominalVoltage && NominalVoltage < 230000)
            {
                CriteriaInterrupts = CriteriaInterrupts.Alta;
            }
            else if (230000 <= NominalVoltage)
            {
                CriteriaInterrupts = CriteriaInterrupts.MuyAlta;
            }
        }

        #endregion

        #region Management properties

        /// <summary>
        /// Null until assigned, as is ClientLogo; the constructor sets neither.
        /// </summary>
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("CompanyLogo")]
        [CustomDescription("CompanyLogoDesc")]
        public Image CompanyLogo { get; set; }

        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("ClientLogo")]
        [CustomDescription("ClientLogoDesc")]
        public Image ClientLogo { get; set; }

        /// <summary>
        /// Compared against the band limits 1000, 50000 and 230000 when the constructor derives the
        /// harmonics and interrupt settings.
        /// </summary>
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("Nominal_voltage")]
        [CustomDescription("NominalVoltageDesc")]
        public float NominalVoltage { get; set; }

        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("Nominal_frequency")]
        [CustomDescription("NominalFreqDesc")]
        public float NominalFrequency { get; set; }

        [CustomCategory("Voltage")]
        [Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        public bool IncludeVoltage { get; set; }

        /// <summary>
        /// DefaultValue does not initialize the property; the value 1 comes from the constructor,
        /// and the attribute only tells designers which value counts as the default.
        /// </summary>
        [CustomCategory("Voltage")]
        [Browsable(true)]
        [DefaultValue(1)]
        [CustomDisplayName("Session_number")]
        [CustomDescription("SessionNumberVoltageDesc")]
        public int SessionNumber { get; set; }

        [CustomCategory("Voltage")]
        [Browsable(true)]
        [CustomDisplayName("Unit_compensation")]
        [CustomDescription("UnitCompensationVoltageDesc")]
        public float UnitCompensation { get; set; }

        /// <summary>
        /// Urban after construction. The interrupts section has its own
        /// OperatingConditionInterrupts, which the constructor leaves at the enum default.
        /// </summary>
        [CustomCategory("Voltage")]
        [Browsable(true)]
        [CustomDisplayName("Operating_condition")]
        [CustomDescription("OperatingConditionVoltageDesc")]
        public OperatingCondition OperatingCondition { get; set; }

        [CustomCategory("Voltage")]
        [Browsable(true)]
        [CustomDisplayName("Compensation")]
        [CustomDescription("CompensationVoltageDesc")]
        public EpMode Ep { get; set; }

        [CustomCategory("Frequency_15_min")]
        [Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("Freq15IncludeDescDesc")]
        public bool IncludeFreq15Min { get; set; }

        [CustomCategory("Frequency_15_min")]
        [Browsable(true)]
        [CustomDisplayName("Session_number")]
        [CustomDescription("Freq15SessionNumberDesc")]
        public int SessionNumberF15Min { get; set; }

        [CustomCategory("Frequency_15_min")]
        [Browsable(true)]
        [CustomDisplayName("Unit_compensation")]
        [CustomDescription("Freq15UnitCompDesc")]
        public float UnitCompensationF15Min { get; set; }

        /// <summary>
        /// Browsable(false) hides this from the property editor. The constructor never sets it, so
        /// it stays at its enum default unless code assigns it.
        /// </summary>
        [CustomCategory("Frequency_15_min")]
        [Browsable(false)]
        [CustomDisplayName("Operating_condition")]
        [CustomDescription("Freq15OperatingCondDesc")]
        public OperatingConditionF15Min OperatingConditionF15Min { get; set; }

        [CustomCategory("Frequency_15_min")]
        [Browsable(true)]
        [CustomDisplayName("Compensation")]
        [CustomDescription("Freq15CompDesc")]
        public EpMode EpF15Min { get; set; }

        /// <summary>
        /// The one-minute section has no operating condition or compensation mode, only the include
        /// flag, session number and unit compensation.
        /// </summary>
        [CustomCategory("Frequency_variation_subitas_1min")]
        [Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("Freq1IncludeDesc")]
        public bool IncludeFreq1Min { get; set; }

        [CustomCategory("Frequency_variation_subitas_1min")]
        [Browsable(true)]
        [CustomDisplayName("Session_number")]
        [CustomDescription("Freq1SessionNumDesc")]
        public int SessionNumberF1Min { get; set; }

        [CustomCategory("Frequency_variation_subitas_1min")]
        [Browsable(true)]
        [CustomDisplayName("Unit_compensation")]
        [CustomDescription("Freq1UnitCompDesc")]
        public float UnitCompensationF1Min { get; set; }

        [CustomCategory("Frequency_daily")]
        [Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("FreqDailyIncludeDesc")]
        public bool IncludeFDaily { get; set; }

        [CustomCategory("Frequency_daily")]
        [Browsable(true)]
        [CustomDisplayName("Session_number")]
        [CustomDescription("FreqDailySessionNumDesc")]
        public int SessionNumberFDaily { get; set; }

        [CustomCategory("Frequency_daily")]
        [Browsable(true)]
        [CustomDisplayName("Unit_compensation")]
        [CustomDescription("FreqDailyUnitCompDesc")]
        public float UnitCompensationFDaily { get; set; }

        /// <summary>
        /// Nonisolated after construction, whatever the NominalVoltage.
        /// </summary>
        [CustomCategory("Frequency_daily")]
        [Browsable(true)]
        [CustomDisplayName("Operating_condition")]
        [CustomDescription("FreqDailyOperatingConDesc")]
        public OperatingConditionFDaily OperatingConditionFDaily { get; set; }

        [CustomCategory("Flicker_Pst_10min")]
        [Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("FlickerIncludeDesc")]
        public bool IncludeFlickerSeverity { get; set; }

        [CustomCategory("Flicker_Pst_10min")]
        [Browsable(true)]
        [CustomDisplayName("Session_number")]
        [CustomDescription("FlickerSessionNumDesc")]
        public int SessionNumberPst { get; set; }

        [CustomCategory("Flicker_Pst_10min")]
        [Browsable(true)]
        [CustomDisplayName("Unit_compensation")]
        [CustomDescription("FlickerUnitCompDesc")]
        public float UnitCompensationFlicker { get; set; }

        [CustomCategory("Harmonics_10_min")]
        [Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("HarmonicsIncludeDesc")]
        public bool IncludeHarmonics { get; set; }

        [CustomCategory("Harmonics_10_min")]
        [Browsable(true)]
        [CustomDisplayName("Session_number")]
        [CustomDescription("HarmonicsSessionNumDesc")]
        public int SessionNumberHarm { get; set; }

        [CustomCategory("Harmonics_10_min")]
        [Browsable(true)]
        [CustomDisplayName("Unit_compensation")]
        [CustomDescription("HarmonicsUnitCompDesc")]
        public float UnitCompensationHarmonics { get; set; }

        /// <summary>
        /// Derived from NominalVoltage in the constructor but still editable afterwards; a later
        /// edit is not overwritten.
        /// </summary>
        [CustomCategory("Harmonics_10_min")]
        [Browsable(true)]
        [CustomDisplayName("Operating_condition")]
        [CustomDescription("HarmonicsOperatingConDesc")]
        public OperatingConditionHarm OperatingConditionHarm { get; set; }

        [CustomCategory("Interrupts")]
        [Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("InterruptsIncludeDesc")]
        public bool IncludeInterrupts { get; set; }

        [CustomCategory("Interrupts")]
        [Browsable(true)]
        [CustomDisplayName("Session_number")]
        [CustomDescription("InterruptsSessionNumDesc")]
        public int SessionNumberInterrupts { get; set; }

        [CustomCategory("Interrupts")]
        [Browsable(true)]
        [CustomDisplayName("Unit_compensation")]
        [CustomDescription("InterruptsUnitCompDesc")]
        public float UnitCompensationInterrupts { get; set; }

        [CustomCategory("Interrupts")]
        [Browsable(true)]
        [CustomDisplayName("Operating_condition")]
        [CustomDescription("InterruptsOperatingConDesc")]
        public OperatingCondition OperatingConditionInterrupts { get; set; }

        /// <summary>
        /// Set from the voltage band in the constructor; see SetInterruptsCriteria.
        /// </summary>
        [CustomCategory("Interrupts")]
        [Browsable(true)]
        [CustomDisplayName("Criteria")]
        [CustomDescription("InterruptsCriteriaDesc")]
        public CriteriaInterrupts CriteriaInterrupts { get; set; }

        [CustomCategory("Interrupts")]
        [Browsable(true)]
        [CustomDisplayName("Interrupt_config")]
        [CustomDescription("InterruptsConfigDesc")]
        public Page9FaultsCollection InterruptConfig { get; set; }

        #endregion

        #region Debug

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from builds without the DEBUG symbol.
        /// It reasserts include flags the constructor already sets, so after construction it
        /// changes something only if a flag was turned off in between.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public void InitDebug()
        {
            IncludeFreq15Min = true;
            IncludeVoltage = true;
            IncludeFreq1Min = true;
            IncludeFDaily = true;
            IncludeHarmonics = true;
            IncludeFlickerSeverity = true;
            IncludeHarmonics = true;
            IncludeInterrupts = true;
        }

        #endregion
    }
}
