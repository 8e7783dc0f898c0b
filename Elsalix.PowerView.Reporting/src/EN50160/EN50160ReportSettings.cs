/*
 * Holds the editable options for an EN50160 report, shaped for a TypeDescriptor-based editor such
 * as a property grid. Each setter stores its backing field and then raises a change notification
 * with the property's name. The constructor assigns defaults through these setters. The StartDay
 * setter also switches the read-only state of the start time, the stop time and ReportPeriodics.
 * The three attribute classes at the end turn category, display name and description keys into
 * strings from EN50160Resources for the current thread culture.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.Contacts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Curves;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Resources;

namespace Elsalix.PowerView.Reporting.EN50160
{
    /// <summary>
    /// The contact, logo, picture, periodics, start-day and interval interfaces are met by the
    /// properties below.
    /// </summary>
    public class EN50160ReportSettings : NotifyReportSettingsBase, IReportImages, ISitePictures, IContactsLogos, IContacts, IReportPeriodics, ISupportStartWeekDay, IReportInterval
    {
        /// <summary>
        /// Browsable(false) keeps this property out of the grid, but code can still set it.
        /// </summary>
        [Browsable(false)]
        public Contact Company { get; set; }

        [Browsable(false)]
        public Contact Client { get; set; }

        /// <summary>
        /// The list is created once and has no setter, so callers change its contents, not the
        /// reference.
        /// </summary>
        [Browsable(false)]
        public IList<string> SitePictures { get; } = new List<string>();

        /// <summary>
        /// Defaults turn on every page except interruptions, and tan phi is left at false. Because
        /// the defaults go through the property setters, each one raises a change notification.
        /// </summary>
        public EN50160ReportSettings() : base ()
        {
            IncludeAdditionalInfo = true;
            IncludeGeneral         = true;
            IncludePowerFrequency  = true;
            IncludeSupplyVoltageVariations      = true;
            IncludeFlickerSeverity = true;
            IncludeVoltageUnbalance = true;
            IncludeHarmonicsVoltage = true;
            IncludeInterharmonicsVoltage = true;
            IncludeSignaling = true;
            IncludeDips                  = true;
            IncludeSwells                = true;
            IncludeInterruptions = false;
            // This property is hidden from the grid but still gets a default here.
            ReportSettingsIgnoreInterrupts = false;

            ReportSettingsConnection = En50160ReportParameters.ConnType.Synchronous;
            ReportSettingsNormal = En50160ReportParameters.Conditions.Normal;
            ReportSettingsIncludeGraphType = En50160ReportParameters.EventGraphType.ITIC;
            // This assignment runs the StartDay setter. Since NextDay is not CustomRange, the
            // start and stop times become read-only and ReportPeriodics stays editable.
            StartDay = LocalizedStartDay.NextDay;
            Direction = En50160ReportParameters.Direction.Consumed;
        }

        /// <summary>
        /// This is true only for CustomRange, the same test the StartDay setter uses to unlock the
        /// start and stop times.
        /// </summary>
        [Browsable(false)] public bool IsReportIntervalEnabled => StartDay == LocalizedStartDay.CustomRange;

        #region General

        /// <summary>
        /// RefreshProperties.All makes the grid re-query every property after this one changes.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeGeneral
        {
            get { return _includeGeneral; } 
            set { _includeGeneral = value; OnPropertyChanged("IncludeGeneral"); }
        } private bool _includeGeneral;

        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("IncludeAdditionalInfo")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeAdditionalInfo
        {
            get { return _includeAdditionalInfo; }
            set { _includeAdditionalInfo = value; OnPropertyChanged("IncludeAdditionalInfo"); }
        } private bool _includeAdditionalInfo;

        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("CompanyLogo")]
        [CustomDescription("CompanyLogoDesc")]
        [ReadOnly(false)]
        public Image CompanyLogo
        {
            get { return _companyLogo; }
            set { _companyLogo = value; OnPropertyChanged("CompanyLogo"); }
        } private Image _companyLogo;

        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("ClientLogo")]
        [CustomDescription("ClientLogoDesc")]
        [ReadOnly(false)]
        public Image ClientLogo
        {
            get { return _clientLogo; }
            set { _clientLogo = value; OnPropertyChanged("ClientLogo"); }
        } private Image _clientLogo;

        /// <summary>
        /// This converter comes from the PQ namespace, while StartDay uses the EnumTypeConverter
        /// from Resources.
        /// </summary>
        [TypeConverter(typeof(PQ.EnumTypeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("SystemType")]
        [ReadOnly(false)]
        public En50160ReportParameters.ConnType ReportSettingsConnection
        {
            get { return _reportSettingsConnection; }
            set { _reportSettingsConnection = value; OnPropertyChanged("ReportSettingsConnection"); }
        } private En50160ReportParameters.ConnType _reportSettingsConnection;

        /// <summary>
        /// With no Browsable(true) and no ReadOnly attribute, this property is only reachable from
        /// code.
        /// </summary>
        [CustomCategory("General")]
        [Browsable(false)]
        [CustomDisplayName("IncludeInterrupt")]
        public bool ReportSettingsIgnoreInterrupts
        {
            get { return _reportSettingsIgnoreInterrupts; }
            set { _reportSettingsIgnoreInterrupts = value; OnPropertyChanged("ReportSettingsIgnoreInterrupts"); }
        } private bool _reportSettingsIgnoreInterrupts;

        [TypeConverter(typeof(PQ.EnumTypeConverter))]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("OperCond")]
        [ReadOnly(false)]
        public En50160ReportParameters.Conditions ReportSettingsNormal
        {
            get { return _reportSettingsNormal; }
            set { _reportSettingsNormal = value; OnPropertyChanged("ReportSettingsNormal"); }
        } private En50160ReportParameters.Conditions _reportSettingsNormal;

        [TypeConverter(typeof(PQ.EnumTypeConverter))]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("IncludeEventCurve")]
        [ReadOnly(false)]
        public En50160ReportParameters.EventGraphType ReportSettingsIncludeGraphType
        {
            get { return _reportSettingsIncludeGraphType; }
            set { _reportSettingsIncludeGraphType = value; OnPropertyChanged("ReportSettingsIncludeGraphType"); }
        } private En50160ReportParameters.EventGraphType _reportSettingsIncludeGraphType;

        [TypeConverter(typeof(PQ.EnumTypeConverter))]
        [CustomCategory("General")] 
        [Browsable(true)]
        [CustomDisplayName("Direction")]
        [ReadOnly(false)]
        public En50160ReportParameters.Direction Direction
        {
            get { return _reportSettingsDirection; }
            set { _reportSettingsDirection = value; OnPropertyChanged("Direction"); }
        } private En50160ReportParameters.Direction _reportSettingsDirection;

        [TypeConverter(typeof(Resources.EnumTypeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [ReadOnly(false)]
        [CustomDisplayName("StartDay")]
        public LocalizedStartDay StartDay
        {
            get { return _startDay; }
            set
            {
                _startDay = value;

                // The two times are editable only for a custom range, and ReportPeriodics takes
                // the opposite state. For example, CustomRange unlocks start and stop and locks
                // ReportPeriodics.
                var isReadOnly = _startDay != LocalizedStartDay.CustomRange;
                SetReadOnlyProperty("ActualStartTime", isReadOnly);
                SetReadOnlyProperty("ActualStopTime", isReadOnly);
                SetReadOnlyProperty("ReportPeriodics", !isReadOnly);

                // The notification is raised after the read-only flags change, so anything
                // refreshing on it sees the new states.
                OnPropertyChanged("StartDay");
            }
        } private LocalizedStartDay _startDay;

        /// <summary>
        /// This reads the backing field and converts the localized choice to the V3 StartDay type.
        /// </summary>
        public V3.Common.Mean.StartDay GetStartDay()
        {
            return _startDay.GetStartDay();
        }

        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("Start")]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        public DateTime ActualStartTime
        {
            get { return _actualStartTime; }
            set { _actualStartTime = value; OnPropertyChanged("ActualStartTime"); }
        } private DateTime _actualStartTime;

        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("Stop")]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        public DateTime ActualStopTime
        {
            get { return _actualStopTime; }
            set { _actualStopTime = value; OnPropertyChanged("ActualStopTime"); }
        } private DateTime _actualStopTime;

        /// <summary>
        /// This is editable only when StartDay is not CustomRange, because the StartDay setter
        /// controls its read-only state.
        /// </summary>
        [CustomCategory("General")]
        [Browsable(true)]
        [ReadOnly(false)]
        [CustomDisplayName("ReportPeriodics")]
        public ReportPeriodics ReportPeriodics
        {
            get { return _reportPeriodics; }
            set { _reportPeriodics = value; OnPropertyChanged("ReportPeriodics"); }  
        } private ReportPeriodics _reportPeriodics;
        #endregion

        #region Pages

        /// <summary>
        /// Each flag in this region turns one report page on or off.
        /// </summary>
        [CustomCategory("Pages")]
        [Browsable(true)]
        [CustomDisplayName("PowerFrequency")]
        [ReadOnly(false)]
        public bool IncludePowerFrequency
        {
            get { return _includePowerFrequency; }
            set { _includePowerFrequency = value; OnPropertyChanged("IncludePowerFrequency"); }
        } private bool _includePowerFrequency;

        [CustomCategory("Pages")]
        [Browsable(true)]
        [CustomDisplayName("SuppVoltVari")]
        [ReadOnly(false)]
        public bool IncludeSupplyVoltageVariations
        {
            get { return _includeSupplyVoltageVariations; }
            set { _includeSupplyVoltageVariations = value; OnPropertyChanged("IncludeSupplyVoltageVariations"); }
        } private bool _includeSupplyVoltageVariations;

        [CustomCategory("Pages")]
        [Browsable(true)]
        [CustomDisplayName("FlicSeve")]
        [ReadOnly(false)]
        public bool IncludeFlickerSeverity
        {
            get { return _includeFlickerSeverity; }
            set { _includeFlickerSeverity = value; OnPropertyChanged("IncludeFlickerSeverity"); }
        } private bool _includeFlickerSeverity;

        [CustomCategory("Pages")]
        [Browsable(true)]
        [CustomDisplayName("VoltUnba")]
        [ReadOnly(false)]
        public bool IncludeVoltageUnbalance
        {
            get { return _includeVoltageUnbalance; }
            set { _includeVoltageUnbalance = value; OnPropertyChanged("IncludeVoltageUnbalance"); }
        } private bool _includeVoltageUnbalance;

        [CustomCategory("Pages")]
        [Browsable(true)]
        [CustomDisplayName("HarmVolt1")]
        [ReadOnly(false)]
        public bool IncludeHarmonicsVoltage
        {
            get { return _includeHarmonicsVoltage; }
            set { _includeHarmonicsVoltage = value; OnPropertyChanged("IncludeHarmonicsVoltage"); }
        } private bool _includeHarmonicsVoltage;

        [CustomCategory("Pages")]
        [Browsable(true)]
        [CustomDisplayName("InteVolt1")]
        [ReadOnly(false)]
        public bool IncludeInterharmonicsVoltage
        {
            get { return _includeInterharmonicsVoltage; }
            set { _includeInterharmonicsVoltage = value; OnPropertyChanged("IncludeInterharmonicsVoltage"); }
        } private bool _includeInterharmonicsVoltage;

        [CustomCategory("Pages")]
        [Browsable(true)]
        [CustomDisplayName("Signaling")]
        [ReadOnly(false)]
        public bool IncludeSignaling
        {
            get { return _includeSignaling; }
            set { _includeSignaling = value; OnPropertyChanged("IncludeSignaling"); }
        } private bool _includeSignaling;

        [CustomCategory("Pages")]
        [Browsable(true)]
        [CustomDisplayName("Interrupts")]
        [ReadOnly(false)]
        public bool IncludeInterruptions
        {
            get { return _includeInterruptions; }
            set { _includeInterruptions = value; OnPropertyChanged("IncludeInterruptions"); }
        }
        private bool _includeInterruptions;

        [CustomCategory("Pages")]
        [Browsable(true)]
        [CustomDisplayName("Dips")]
        [ReadOnly(false)]
        public bool IncludeDips
        {
            get { return _includeDips; }
            set { _includeDips = value; OnPropertyChanged("IncludeDips"); } 
        } private bool _includeDips;

        [CustomCategory("Pages")]
        [Browsable(true)]
        [CustomDisplayName("Swells")]
        [ReadOnly(false)]
        public bool IncludeSwells
        {
            get { return _includeSwells; }
            set { _includeSwells = value; OnPropertyChanged("IncludeSwells"); }
        } private bool _includeSwells;

        [CustomCategory("Pages")]
        [Browsable(true)]
        [CustomDisplayName("TanPhi")]
        [ReadOnly(false)]
        public bool IncludeTanPhi
        {
            get { return _includeTanPhi; }
            set { _includeTanPhi = value; OnPropertyChanged("IncludeTanPhi"); }
        } private bool _includeTanPhi;

        #endregion
    }

    /// <summary>
    /// Resolves the category key through EN50160Resources instead of returning it as text.
    /// </summary>
    public class CustomCategoryAttribute : CategoryAttribute
    {
        private readonly string _displayName;

        public CustomCategoryAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }

        /// <summary>
        /// The value argument is ignored and the stored key is looked up instead. CategoryAttribute
        /// calls this once and caches the result, so the category text keeps the culture in use at
        /// its first read. A missing key gives an empty category name.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return EN50160Resources.ResourceManager.GetString(_displayName, System.Threading.Thread.CurrentThread.CurrentCulture) ?? "";
        }
    }

    /// <summary>
    /// Looks up the description key on every read of Description, so the text follows the current
    /// culture each time. A missing key gives an empty string.
    /// </summary>
    public class CustomDescriptionAttribute : DescriptionAttribute
    {
        private readonly string _description;
        public CustomDescriptionAttribute(string description) : base(description)
        {
            _description = description;
        }
        public override string Description
        {
            get { return EN50160Resources.ResourceManager.GetString(_description, System.Threading.Thread.CurrentThread.CurrentCulture) ?? ""; }
        }
    }

    /// <summary>
    /// Looks up the display name on every read. A missing key shows an empty name instead of the
    /// key.
    /// </summary>
    public class CustomDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string _displayName;
        public CustomDisplayNameAttribute(string displayName) : base(displayName)
        {
            _displayName = displayName;
        }
        public override string DisplayName
        {
            get { return EN50160Resources.ResourceManager.GetString(_displayName, System.Threading.Thread.CurrentThread.CurrentCulture) ?? ""; }
        }
    }
}
