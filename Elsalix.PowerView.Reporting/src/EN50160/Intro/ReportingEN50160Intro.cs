/*
 * Localizes property-grid text by treating each category, display-name and description argument as
 * a key into EN50160Resources, looked up in the current thread's culture, with a missing key
 * giving an empty string. ReportCriteria holds the EN50160 report options edited in such a grid:
 * one include flag per report section, logos, connection type, operating conditions and event
 * graph type. The flagged-events and interrupts settings are coupled. Switching flagged events off
 * clears interrupts and makes the interrupts property read-only by editing its ReadOnlyAttribute
 * through reflection. En50160CriteriaResults keeps a ReportCriteria alongside the results it
 * exposes through ICriteriaResults.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Threading;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Properties;
using PV = Elsalix.PowerView.Reporting.PV;

namespace Elsalix.PowerView.Reporting.EN50160.Intro
{
    /// <summary>
    /// Category whose argument is a resource key; the base CategoryAttribute calls
    /// GetLocalizedString for the key when the category is first read.
    /// </summary>
    public class CustomCategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// Resource key, not display text; the base class receives the same key as its fallback
        /// value.
        /// </summary>
        readonly string _displayName;

        public CustomCategoryAttribute(string displayName)
            : base(displayName)
        {
            _displayName = displayName;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        protected override string GetLocalizedString(string value)
        {
            // Returns an empty string instead of null for an unknown key, so the base class shows
            // blank text rather than the key itself.
            return EN50160Resources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? "";
        }
    }

    /// <summary>
    /// Description text is looked up on every read, so it follows whatever culture the reading
    /// thread has at that moment.
    /// </summary>
    public class CustomDescriptionAttribute : DescriptionAttribute
    {
        readonly string _description;

        public CustomDescriptionAttribute(string description)
            : base(description)
        {
            _description = description;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        public override string Description
        {
            // A key missing from the resources gives an empty description, not the key.
            get { return EN50160Resources.ResourceManager.GetString(_description, Thread.CurrentThread.CurrentCulture) ?? ""; }
        }
    }

    /// <summary>
    /// Display name resolved from a resource key on each read, in the reading thread's current
    /// culture; an unknown key shows as empty.
    /// </summary>
    public class CustomDisplayNameAttribute : DisplayNameAttribute
    {
        readonly string _displayName;

        public CustomDisplayNameAttribute(string displayName)
            : base(displayName)
        {
            _displayName = displayName;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        public override string DisplayName
        {
            get { return EN50160Resources.ResourceManager.GetString(_displayName, Thread.CurrentThread.CurrentCulture) ?? ""; }
        }
    }

    /// <summary>
    /// Keeps the report criteria it was built from; the result and record properties can only be
    /// assigned inside this class.
    /// </summary>
    internal class En50160CriteriaResults : ICriteriaResults
    {
        readonly ReportCriteria _reportCriteria;

        public IPQAnalysisResults AnalysisResults { get; private set; }

        public IPQAnalysisResults SpecialResults { get; private set; }

        public IPQCriteriaProvider CriteriaProvider { get; private set; }

        public PQDataSingleRecord Record { get; private set; }

        public En50160CriteriaResults(ReportCriteria criteria)
        {
            _reportCriteria = criteria;
        }
    }

    /// <summary>
    /// Options for building an EN50160 report, laid out for a property grid. Category, display-name
    /// and description arguments are resource keys, and several sections reuse the same
    /// "Include_in_report" and "IncludeVoltageDesc" keys.
    /// </summary>
    public class ReportCriteria
    {
    	/// <summary>
    	/// Explicit values 0, 1 and 2 fix each level's number independently of declaration order.
    	/// </summary>
    	public enum VoltageType
    	{
			VoltageLow = 0,
			
			VoltageMedium = 1,
			
			VoltageHigh = 2
    	}
        /// <summary>
        /// Backing fields for the coupled pair below; interrupts can only be true while flagged
        /// events is true.
        /// </summary>
        bool _reportSettingsIgnoreFlaggedEvents;
        bool _reportSettingsIgnoreInterrupts;

        /// <summary>
        /// RefreshProperties.All asks the grid to re-read every property after this one changes, so
        /// dependent values and read-only states are redrawn.
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General"), Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeGeneral { get; set; }

		[RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General"), Browsable(true)]
		[CustomDisplayName("CompanyLogo")]
		[CustomDescription("CompanyLogoDesc")]
		[ReadOnly(false)]
		public Image CompanyLogo { get; set; }

		[RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General"), Browsable(true)]
		[CustomDisplayName("ClientLogo")]
		[CustomDescription("ClientLogoDesc")]
		[ReadOnly(false)]
		public Image ClientLogo { get; set; }

        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General"), Browsable(true)]
        [CustomDisplayName("SystemType")]
        [ReadOnly(false)]
        public En50160ReportParameters.ConnType ReportSettingsConnection { get; set; }

        /// <summary>
        /// Changing this setting alters both the interrupts value and its read-only state, so the
        /// grid is told to refresh all properties.
        /// </summary>
        [CustomCategory("General"), Browsable(true)]
        [CustomDisplayName("FlagData")]
        [ReadOnly(false)]
        [RefreshProperties(RefreshProperties.All)]
        public bool ReportSettingsIgnoreFlaggedEvents
        {
            get { return _reportSettingsIgnoreFlaggedEvents; }
            set
            {
                _reportSettingsIgnoreFlaggedEvents = value;
                // Writes the field directly, skipping the interrupts setter, so turning this off
                // always clears interrupts, e.g. true/true becomes false/false.
                if (!ReportSettingsIgnoreFlaggedEvents)
                {
                    _reportSettingsIgnoreInterrupts = false;
                }

                // Flips the ReadOnly flag of the interrupt property through reflection on its
                // private field, so the grid greys it out while this setting is false. The
                // attribute instance comes from TypeDescriptor, so the change applies to every
                // ReportCriteria, not only this one. The field is found by its type, as its name
                // differs between runtimes (Mono's is not "isReadOnly").
                var ro = (ReadOnlyAttribute)TypeDescriptor.GetProperties(GetType())["ReportSettingsIgnoreInterrupts"].Attributes[typeof(ReadOnlyAttribute)];
                // The first bool instance field is taken as the read-only flag; if the attribute
                // type has no such field, First throws and the setter fails after the value is
                // stored.
                ro.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).First(f => f.FieldType == typeof(bool)).SetValue(ro, !value);
            }
        }

        /// <summary>
        /// Has a ReadOnly attribute of its own, so the lookup above finds this property's attribute
        /// and not the default one that TypeDescriptor supplies.
        /// </summary>
        [CustomCategory("General"), Browsable(true), CustomDisplayName("IncludeInterrupt")]
        [ReadOnly(false)]
        public bool ReportSettingsIgnoreInterrupts
        {
            get { return _reportSettingsIgnoreInterrupts; }
            set
            {
                // A value is accepted only while flagged events is on; with flagged events off,
                // setting true still stores false.
                if (_reportSettingsIgnoreFlaggedEvents)
                {
                    _reportSettingsIgnoreInterrupts = value;
                }
                else
                {
                    _reportSettingsIgnoreInterrupts = false;
                }
            }
        }

        [CustomCategory("General"), Browsable(true)]
        [CustomDisplayName("OperCond")]
        [ReadOnly(false)]
        public En50160ReportParameters.Conditions ReportSettingsNormal { get; set; }

        [CustomCategory("General"), Browsable(true)]
        [CustomDisplayName("IncludeEventCurve")]
        [ReadOnly(false)]
        public En50160ReportParameters.EventGraphType ReportSettingsIncludeGraphType { get; set; }

        [CustomCategory("PowerFrequency"), Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludePowerFrequency { get; set; }

        [CustomCategory("SuppVoltVari"), Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeSupplyVoltageVariations { get; set; }

        [CustomCategory("FlicSeve"), Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeFlickerSeverity { get; set; }

        [CustomCategory("VoltUnba"), Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeVoltageUnbalance { get; set; }

        [CustomCategory("HarmVolt1"), Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeHarmonicsVoltage { get; set; }

        [CustomCategory("InteVolt1"), Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeInterharmonicsVoltage { get; set; }

        [CustomCategory("Signaling"), Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeSignaling { get; set; }

        [CustomCategory("Interrupts"), Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeInterruptions { get; set; }

        [CustomCategory("Dips"), Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeDips { get; set; }

        [CustomCategory("Swells"), Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [CustomDescription("IncludeVoltageDesc")]
        [ReadOnly(false)]
        public bool IncludeSwells { get; set; }

        /// <summary>
        /// Defaults: every section included, both filters on, synchronous connection, normal
        /// conditions, no event graph. Setting flagged events to true also marks the shared
        /// interrupts attribute as editable.
        /// </summary>
        public ReportCriteria()
        {
            IncludeGeneral = true;
            IncludePowerFrequency = true;
            IncludeSupplyVoltageVariations = true;
            IncludeFlickerSeverity = true;
            IncludeVoltageUnbalance = true;
            IncludeHarmonicsVoltage = true;
            IncludeInterharmonicsVoltage = true;
            IncludeSignaling = true;
            IncludeDips = true;
            IncludeSwells = true;
            IncludeInterruptions = true;

            // Must come before the interrupts line, otherwise the interrupts setter sees flagged
            // events false and stores false.
            ReportSettingsIgnoreFlaggedEvents = true;
            ReportSettingsIgnoreInterrupts = true;

            ReportSettingsConnection = En50160ReportParameters.ConnType.Synchronous;
            ReportSettingsNormal = En50160ReportParameters.Conditions.Normal;

            ReportSettingsIncludeGraphType = En50160ReportParameters.EventGraphType.None;
        }

        /// <summary>
        /// Calls to this method are compiled in only when DEBUG is defined. It resets the same
        /// values as the constructor except ReportSettingsNormal, which it leaves as it is.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        void InitDebug()
        {
            IncludeGeneral = true;
            IncludePowerFrequency = true;
            IncludeSupplyVoltageVariations = true;
            IncludeFlickerSeverity = true;
            IncludeVoltageUnbalance = true;
            IncludeHarmonicsVoltage = true;
            IncludeInterharmonicsVoltage = true;
            IncludeSignaling = true;
            IncludeDips = true;
            IncludeSwells = true;
            IncludeInterruptions = true;

            // Flagged events is set before interrupts so that the interrupts setter accepts true.
            ReportSettingsIgnoreFlaggedEvents = true;
            ReportSettingsIgnoreInterrupts = true;

            ReportSettingsConnection = En50160ReportParameters.ConnType.Synchronous;
            ReportSettingsIgnoreFlaggedEvents = true;
            ReportSettingsIncludeGraphType = En50160ReportParameters.EventGraphType.None;

        }
    }
}
