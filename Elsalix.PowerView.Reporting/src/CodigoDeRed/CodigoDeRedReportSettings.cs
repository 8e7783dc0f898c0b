/*
 * Holds the user-editable settings for a Codigo de Red report, laid out in a property grid through
 * the category, display-name, browsable, read-only and refresh attributes. Edits to nominal
 * voltage, bus voltage, trafo impedance, trafo capacity, max load current or short-current type
 * all end in OnIscChanged, which gets a new calculator from the factory and refreshes
 * ManualIscEntry. The short-current type also switches which related properties are visible or
 * editable, and the contracted demand rewrites most page-inclusion flags. The constructor sets the
 * short-current type, then the contracted demand, then the nominal voltage, so a calculator exists
 * before the mapped voltage reaches the bus voltage.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.IEEE519;
using Elsalix.PowerView.Shared.Reports;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Elsalix.PowerView.Reporting.CodigoDeRed
{
    public class CodigoDeRedReportSettings : NotifyReportSettingsBase, ISupportShortCurrent, IReportImages, ISitePictures, IContactsLogos, IContacts, IReportInterval
    {
        /// <summary>
        /// Supplies a new calculator built from this object; it must be assigned before any setter
        /// that reaches OnIscChanged or ManualIscEntry runs, which is why the constructor assigns
        /// it first.
        /// </summary>
        private readonly IShortCircuitCurrentCalculatorFactory _calculatorFactory;
        private DateTime _actualStartTime;
        private DateTime _actualStopTime;
        private NominalVoltageEnum _nominalVoltageEnum;
        private ContractedDemandEnum _contractedDemand;
        private double _reportSettingsBusVoltage;
        /// <summary>
        /// Replaced by OnIscChanged and by every ManualIscEntry assignment; it is first created
        /// during the constructor's ShortCurrentType assignment.
        /// </summary>
        private IShortCircuitCurrent _iscCalculator;
        private double _reportSettingsTrafoCapacity;
        private ShortCurrentType _shortCurrentType;
        /// <summary>
        /// The short-circuit current currently shown in ManualIscEntry in every mode, whether
        /// calculated or typed.
        /// </summary>
        private double _manualIsc;
        private double _reportSettingsMaxLoadCurr;
        private Image _companyLogo;
        private Image _clientLogo;
        /// <summary>
        /// Keeps only the value typed while in IscFixed mode. Normal mode overwrites ManualIscEntry
        /// with a calculated value, but this field survives, so switching back to IscFixed restores
        /// the typed entry.
        /// </summary>
        private double _manuallySetIsc;
        /// <summary>
        /// Maps each of the eleven NominalVoltageEnum members to a value on the same scale as the
        /// constructor's nominalVoltage argument, for example U13_8 to 13800. The constructor
        /// searches this table by value and GetNominalVoltage by key, so every member needs an
        /// entry; a duplicated value would make the constructor pick the earlier key.
        /// </summary>
        private readonly IDictionary<NominalVoltageEnum, float> _nominalVoltageMapping = new Dictionary<NominalVoltageEnum, float>()
        {
            { NominalVoltageEnum.U400, 400000 },
            { NominalVoltageEnum.U230, 230000 },
            { NominalVoltageEnum.U161, 161000 },
            { NominalVoltageEnum.U138, 138000 },
            { NominalVoltageEnum.U115, 115000 },
            { NominalVoltageEnum.U85, 85000 },
            { NominalVoltageEnum.U69, 69000 },
            { NominalVoltageEnum.U345, 34500 },
            { NominalVoltageEnum.U23, 23000 },
            { NominalVoltageEnum.U13_8, 13800 },
            { NominalVoltageEnum.U5, 5000 },
        };

        /// <summary>
        /// Page toggles default to true, but the constructor always assigns ContractedDemand, which
        /// overwrites every toggle except IncludeGeneralPage and IncludeRequirementsPage.
        /// </summary>
        [CustomCategoryAttribute(nameof(ReportCategories.Pages)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.IncludeGeneral)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public bool IncludeGeneralPage { get; set; } = true;

        [CustomCategoryAttribute(nameof(ReportCategories.Pages)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.IncludeRequirements)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public bool IncludeRequirementsPage { get; set; } = true;

        [CustomCategoryAttribute(nameof(ReportCategories.Pages)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.IncludeVoltage)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public bool IncludeVoltagePage { get; set; } = true;

        [CustomCategoryAttribute(nameof(ReportCategories.Pages)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.IncludeFrequency)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public bool IncludeFrequencyPage { get; set; } = true;

        [CustomCategoryAttribute(nameof(ReportCategories.Pages)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.IncludePowerFactor)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public bool IncludePowerFactorPage { get; set; } = true;

        [CustomCategoryAttribute(nameof(ReportCategories.Pages)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.IncludeCurrentUnbalance)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public bool IncludeCurrentUnbalancePage { get; set; } = true;

        [CustomCategoryAttribute(nameof(ReportCategories.Pages)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.IncludeVoltageUnbalance)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public bool IncludeVoltageUnbalancePage { get; set; } = true;

        [CustomCategoryAttribute(nameof(ReportCategories.Pages)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.IncludeCurrentDemand)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public bool IncludeCurrentPage { get; set; } = true;

        [CustomCategoryAttribute(nameof(ReportCategories.Pages)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.IncludeFlicker)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public bool IncludeFlickerPage { get; set; } = true;

        [CustomCategoryAttribute(nameof(ReportCategories.Pages)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.IncludeHarmonicsAndTdd)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public bool IncludeHarmonicsAndTddPage { get; set; } = true;

        /// <summary>
        /// Hidden from the grid and fixed at true, with no setter.
        /// </summary>
        [Browsable(false)]
        public bool IsReportIntervalEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Get-only and starts empty, so callers add to this list rather than replacing it.
        /// </summary>
        [Browsable(false)]
        public IList<string> SitePictures { get; } = new List<string>();

        /// <summary>
        /// Reads the current enum field. Every declared member has an entry, so only a value cast
        /// from an undeclared integer would make the indexer throw KeyNotFoundException.
        /// </summary>
        public float GetNominalVoltage()
        {
            return _nominalVoltageMapping[_nominalVoltageEnum];
        }

        /// <summary>
        /// nominalVoltage must equal one of the mapped values exactly. Otherwise First throws
        /// InvalidOperationException after the short-current type and contracted demand have
        /// already been set.
        /// </summary>
        public CodigoDeRedReportSettings(IShortCircuitCurrentCalculatorFactory calculatorFactory, float nominalVoltage) : base()
        {
            _calculatorFactory = calculatorFactory;
            // Runs before NominalVoltage is assigned, so this first ISC calculation happens while
            // the bus voltage is still 0 and the trafo impedance has its initial value of 3. It
            // also makes the Normal-mode properties visible. The NominalVoltage assignment below
            // recalculates with the real voltage.
            ShortCurrentType = ShortCurrentType.Normal;
            // Example: 34500 is below 69000, so the result is LessThanOneMw and the power factor,
            // flicker and harmonics pages are switched off. 69000 itself is not below the
            // threshold and selects GreatherThanOneMwAndHighVoltage. The threshold tests the
            // argument, not the enum.
            if (nominalVoltage < 69000)
            {
                ContractedDemand = ContractedDemandEnum.LessThanOneMw;
            }
            else
            {
                ContractedDemand = ContractedDemandEnum.GreatherThanOneMwAndHighVoltage;
            }
            // Float Equals is an exact comparison; 34500 resolves to U345. The setter then pushes
            // the mapped value into ReportSettingsBusVoltage, which triggers another ISC
            // calculation.
            NominalVoltage = _nominalVoltageMapping.First(x => x.Value.Equals(nominalVoltage)).Key;
        }

        /// <summary>
        /// Nominal voltage on the Line.
        /// </summary>
        [CustomCategoryAttribute(nameof(ReportCategories.General)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.NominalVoltageLine)), ReadOnly(false), TypeConverter(typeof(ContractedDemandConverter)), Browsable(true)]
        public NominalVoltageEnum NominalVoltage
        {
            get { return _nominalVoltageEnum; }
            set {
                _nominalVoltageEnum = value;
                // The field is stored before GetNominalVoltage reads it. Going through the
                // bus-voltage setter reruns OnIscChanged, and any bus voltage written directly is
                // replaced by the mapped value.
                ReportSettingsBusVoltage = GetNominalVoltage();
                OnPropertyChanged(nameof(NominalVoltage));
            }
        }

        /// <summary>
        /// Start time.
        /// </summary>
        [CustomCategoryAttribute(nameof(ReportCategories.General)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.Start)), ReadOnly(false), Browsable(true), RefreshProperties(RefreshProperties.All)]
        public DateTime ActualStartTime
        {
            get { return _actualStartTime; }
            set { Set(ref _actualStartTime, value); }
        }

        /// <summary>
        /// End time.
        /// </summary>
        [CustomCategoryAttribute(nameof(ReportCategories.General)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.Stop)), ReadOnly(false), Browsable(true), RefreshProperties(RefreshProperties.All)]
        public DateTime ActualStopTime
        {
            get { return _actualStopTime; }
            set { Set(ref _actualStopTime, value); }
        }

        /// <summary>
        /// Backed by _flaggedDataInclude, which is declared further down and starts as Interrupts.
        /// </summary>
        [CustomCategoryAttribute(nameof(ReportCategories.General)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.FlagData)), ReadOnly(false), Browsable(true)]
        public FlagData IncludeFlagData
        {
            get { return _flaggedDataInclude; }
            set { Set(ref _flaggedDataInclude, value); }
        }

        /// <summary>
        /// Flagged events (data) in settings.
        /// </summary>
        [CustomCategoryAttribute(nameof(ReportCategories.General)), ReadOnly(false), Browsable(false)]
        public bool ReportSettingsIncludeFlaggedEvents { get; set; }

        /// <summary>
        /// Interrupts in settings.
        /// </summary>
        [CustomCategoryAttribute(nameof(ReportCategories.General)), ReadOnly(false), Browsable(false)]
        public bool ReportSettingsIncludeInterrupts { get; set; }

        /// <summary>
        /// Transformer secondary voltage or bus voltage.
        /// </summary>
        [IEEE519.CustomCategory(nameof(ReportCategories.TransformerData)), IEEE519.CustomDisplayName(nameof(ReportsStringsResources.BusVoltage)), ReadOnly(true), Browsable(false), RefreshProperties(RefreshProperties.All)]
        public double ReportSettingsBusVoltage
        {
            get { return _reportSettingsBusVoltage; }
            set
            {
                // Hidden and read-only in the grid, and written by the NominalVoltage setter. The
                // field is assigned directly, then OnIscChanged recalculates using it.
                _reportSettingsBusVoltage = value;
                OnIscChanged();
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so the first ISC calculation already
        /// sees 3.
        /// </summary>
        private double _reportSettingsTrafoImpedance = 3;
        /// <summary>
        /// Trafo impedance in %.
        /// </summary>
        [IEEE519.CustomCategory(nameof(ReportCategories.TransformerData)), IEEE519.CustomDisplayName(nameof(ReportsStringsResources.TrafoImpedancePerc)), ReadOnly(false), Browsable(true), RefreshProperties(RefreshProperties.All)]
        public double ReportSettingsTrafoImpedance
        {
            get { return _reportSettingsTrafoImpedance; }
            set
            {
                _reportSettingsTrafoImpedance = value;
                // Any impedance change rebuilds the calculator and, outside IscFixed mode,
                // replaces ManualIscEntry with a new calculated value.
                OnIscChanged();
            }
        }

        /// <summary>
        /// Trafo capacity in kVA.
        /// </summary>
        [IEEE519.CustomCategory(nameof(ReportCategories.TransformerData)), IEEE519.CustomDisplayName(nameof(ReportsStringsResources.TrafoCapac)), ReadOnly(false), Browsable(true), RefreshProperties(RefreshProperties.All)]
        public double ReportSettingsTrafoCapac
        {
            get { return _reportSettingsTrafoCapacity; }
            set
            {
                Set(ref _reportSettingsTrafoCapacity, value);
                // Like the other transformer inputs, a capacity change ends in OnIscChanged.
                OnIscChanged();
            }
        }

        /// <summary>
        /// UI visualization of short current type.
        /// </summary>
        [CustomCategoryAttribute(nameof(ReportCategories.General)), Browsable(true), ReadOnly(false), RefreshProperties(RefreshProperties.All), IEEE519.CustomDisplayName(nameof(ReportsStringsResources.ShortCurrentTypeString))]
        public ShortCurrentType ShortCurrentType
        {
            get { return _shortCurrentType; }
            set
            {
                _shortCurrentType = value;
                // OnIscChanged runs with the new mode already stored. ManualIscEntry therefore
                // holds either a calculated value or the remembered IscFixed entry before the
                // branches below adjust visibility.
                OnIscChanged();
                if (_shortCurrentType == ShortCurrentType.Normal)
                {
                    // Normal: recalculates from the calculator that OnIscChanged and the
                    // ManualIscEntry setter rebuilt. ManualIscEntry is shown but read-only, and
                    // the transformer fields are visible. The string arguments must match the
                    // property names exactly, or the toggles miss their target.
                    ManualIscEntry = _iscCalculator.CalculateShortCircuitCurrent();
                    SetBrowsableProperty("ReportSettingsBusVoltage", true);
                    SetBrowsableProperty("ReportSettingsMaxLoadCurr", true);
                    SetBrowsableProperty("ManualIscEntry", true);
                    SetReadOnlyProperty("ManualIscEntry", true);
                    SetBrowsableProperty("ReportSettingsTrafoImpedance", true);
                    SetBrowsableProperty("ReportSettingsTrafoCapac", true);
                }
                else if (_shortCurrentType == ShortCurrentType.IscFixed)
                {
                    // IscFixed: restores the remembered entry, makes ManualIscEntry editable, and
                    // hides trafo impedance and capacity.
                    ManualIscEntry = ManuallySetIsc;
                    SetBrowsableProperty("ReportSettingsBusVoltage", true);
                    SetBrowsableProperty("ReportSettingsMaxLoadCurr", true);
                    SetBrowsableProperty("ManualIscEntry", true);
                    SetReadOnlyProperty("ManualIscEntry", false);
                    SetBrowsableProperty("ReportSettingsTrafoImpedance", false);
                    SetBrowsableProperty("ReportSettingsTrafoCapac", false);
                }
                else if (_shortCurrentType == ShortCurrentType.IscLessThan20)
                {
                    // IscLessThan20: hides ManualIscEntry and the trafo fields, and ManualIscEntry
                    // keeps the value OnIscChanged calculated. Any other ShortCurrentType value
                    // leaves visibility as it was.
                    SetBrowsableProperty("ReportSettingsBusVoltage", true);
                    SetBrowsableProperty("ReportSettingsMaxLoadCurr", true);
                    SetBrowsableProperty("ManualIscEntry", false);
                    SetBrowsableProperty("ReportSettingsTrafoImpedance", false);
                    SetBrowsableProperty("ReportSettingsTrafoCapac", false);
                }
            }
        }

        /// <summary>
        /// Short circuit current manual entry.
        /// </summary>
        [IEEE519.CustomCategory(nameof(ReportCategories.TransformerData)), IEEE519.CustomDisplayName(nameof(ReportsStringsResources.ManualIsc)), ReadOnly(false), Browsable(false), RefreshProperties(RefreshProperties.All)]
        public double ManualIscEntry
        {
            get { return _manualIsc; }
            set
            {
                _manualIsc = value;
                // Declared hidden, but it is made visible by the ShortCurrentType setter, which
                // the constructor runs. The value is copied to ManuallySetIsc only in IscFixed
                // mode, so values the calculator writes in other modes never overwrite the
                // remembered entry.
                if (_shortCurrentType == ShortCurrentType.IscFixed)
                {
                    ManuallySetIsc = value;
                }
                // The calculator is rebuilt after the new value is stored. This setter does not
                // call OnIscChanged; since OnIscChanged assigns this property, that keeps the two
                // from calling each other endlessly.
                _iscCalculator = _calculatorFactory.GetCalculator(this);
                OnPropertyChanged(nameof(ManualIscEntry));
            }
        }

        /// <summary>
        /// Short current value.
        /// </summary>
        [Browsable(false)]
        public double ManuallySetIsc { get => _manuallySetIsc; set => _manuallySetIsc = value; }

        /// <summary>
        /// Manager contact.
        /// </summary>
        [ReadOnly(false), Browsable(false)]
        public Contact Company { get; set; }

        /// <summary>
        /// Client contact.
        /// </summary>
        [ReadOnly(false), Browsable(false)]
        public Contact Client { get; set; }

        /// <summary>
        /// Maximum max. demand load current in A.
        /// </summary>
        [IEEE519.CustomCategory(nameof(ReportCategories.TransformerData)), IEEE519.CustomDisplayName(nameof(ReportsStringsResources.MaxDemandLoadCurr)), ReadOnly(false), Browsable(true), RefreshProperties(RefreshProperties.All)]
        public double ReportSettingsMaxLoadCurr
        {
            get
            {
                return _reportSettingsMaxLoadCurr;
            }
            set
            {
                // Like the other transformer inputs, any change reruns OnIscChanged.
                _reportSettingsMaxLoadCurr = value;
                OnIscChanged();
            }
        }

        /// <summary>
        /// Gets a new calculator and then assigns ManualIscEntry, whose setter gets yet another
        /// calculator. In IscFixed mode the remembered entry is reassigned instead of a calculated
        /// one, so transformer edits never overwrite a typed value. In every other mode the
        /// displayed value follows the latest inputs.
        /// </summary>
        private void OnIscChanged()
        {
            _iscCalculator = _calculatorFactory.GetCalculator(this);
            if (_shortCurrentType == ShortCurrentType.IscFixed)
            {
                ManualIscEntry = ManuallySetIsc;
            }
            else
            {
                ManualIscEntry = _iscCalculator.CalculateShortCircuitCurrent();
            }
            OnPropertyChanged(nameof(OnIscChanged));
        }

        /// <summary>
        /// Company logo.
        /// </summary>
        [IEEE519.CustomCategory(nameof(ReportCategories.General)), IEEE519.CustomDisplayName(nameof(ReportsStringsResources.CompanyLogo)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public Image CompanyLogo
        {
            get { return _companyLogo; }
            set { Set(ref _companyLogo, value); }
        }

        /// <summary>
        /// Client logo.
        /// </summary>
        [IEEE519.CustomCategory(nameof(ReportCategories.General)), IEEE519.CustomDisplayName(nameof(ReportsStringsResources.ClientLogo)), ReadOnly(false), RefreshProperties(RefreshProperties.All), Browsable(true)]
        public Image ClientLogo
        {
            get { return _clientLogo; }
            set { Set(ref _clientLogo, value); }
        }

        /// <summary>
        /// Returns the calculator last rebuilt by OnIscChanged or ManualIscEntry, that is, after
        /// the most recent change to any ISC input.
        /// </summary>
        public IShortCircuitCurrent GetCalculator()
        {
            return _iscCalculator;
        }

        /// <summary>
        /// Starts as Interrupts, which is 1, not the enum's zero value None.
        /// </summary>
        private FlagData _flaggedDataInclude = FlagData.Interrupts;

        /// <summary>
        /// Declared from highest to lowest; U400 is the zero value and therefore the field's
        /// default. Each member needs an entry in _nominalVoltageMapping and in
        /// ContractedDemandConverter's list to be usable and selectable.
        /// </summary>
        public enum NominalVoltageEnum
        {
            [CustomVoltageName(nameof(Shared.Reports.ReportsStringsResources.u400))]
            U400,
            [CustomVoltageName(nameof(Shared.Reports.ReportsStringsResources.u230))]
            U230,
            [CustomVoltageName(nameof(Shared.Reports.ReportsStringsResources.u161))]
            U161,
            [CustomVoltageName(nameof(Shared.Reports.ReportsStringsResources.u138))]
            U138,
            [CustomVoltageName(nameof(Shared.Reports.ReportsStringsResources.u115))]
            U115,
            [CustomVoltageName(nameof(Shared.Reports.ReportsStringsResources.u85))]
            U85,
            [CustomVoltageName(nameof(Shared.Reports.ReportsStringsResources.u69))]
            U69,
            [CustomVoltageName(nameof(Shared.Reports.ReportsStringsResources.u34_5))]
            U345,
            [CustomVoltageName(nameof(Shared.Reports.ReportsStringsResources.u23))]
            U23,
            [CustomVoltageName(nameof(Shared.Reports.ReportsStringsResources.u13_8))]
            U13_8,
            [CustomVoltageName(nameof(Shared.Reports.ReportsStringsResources.u5))]
            U5
        }

        /// <summary>
        /// Numeric values do not follow declaration order: None is 0, Interrupts 1, All 2.
        /// </summary>
        public enum FlagData
        {
            [CustomDescription(nameof(ReportsStringsResources.ExcludeInterrupts))]
            Interrupts = 1,
            [CustomDisplayNameAttribute(nameof(ReportsStringsResources.ExcludeAll))]
            None = 0,
            [CustomDescription(nameof(ReportsStringsResources.IncludeAll))]
            All = 2
        }

        public enum ContractedDemandEnum
        {
            [CustomDisplayNameAttribute(nameof(Shared.Reports.ReportsStringsResources.LessThanOneMw))]
            LessThanOneMw = 0,
            [CustomDisplayNameAttribute(nameof(Shared.Reports.ReportsStringsResources.GreatherThanOneMwAndHighVoltage))]
            GreatherThanOneMwAndHighVoltage = 1
        }

        [CustomCategoryAttribute(nameof(ReportCategories.General)), CustomDisplayNameAttribute(nameof(ReportsStringsResources.ContractedDemand)), ReadOnly(false), Browsable(true)]
        public ContractedDemandEnum ContractedDemand
        {
            // Each assignment reruns OnContractedDemand, even when the value is unchanged, so page
            // choices made by hand are overwritten.
            get => _contractedDemand;
            set
            {
                _contractedDemand = value;
                OnContractedDemand();
            }
        }

        private void OnContractedDemand()
        {
            // Exactly eight page flags are written; IncludeGeneralPage and IncludeRequirementsPage
            // keep their values. The two branches differ only in power factor, flicker and
            // harmonics/TDD, which LessThanOneMw turns off.
            if (_contractedDemand == ContractedDemandEnum.LessThanOneMw)
            {
                // Voltage, Frequency, Current unbalance, Voltage unbalance, Current
                IncludeVoltagePage = true;
                IncludeFrequencyPage = true;
                IncludePowerFactorPage = false;
                IncludeCurrentUnbalancePage = true;
                IncludeVoltageUnbalancePage = true;
                IncludeCurrentPage = true;
                IncludeFlickerPage = false;
                IncludeHarmonicsAndTddPage = false;
            }
            else
            {
                // All
                IncludeVoltagePage = true;
                IncludeFrequencyPage = true;
                IncludePowerFactorPage = true;
                IncludeCurrentUnbalancePage = true;
                IncludeVoltageUnbalancePage = true;
                IncludeCurrentPage = true;
                IncludeFlickerPage = true;
                IncludeHarmonicsAndTddPage = true;
            }
            OnPropertyChanged(nameof(OnContractedDemand));
        }
    }
}
