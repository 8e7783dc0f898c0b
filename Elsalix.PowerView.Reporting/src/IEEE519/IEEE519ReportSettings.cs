/*
 * Keeps the IEEE 519 report options and the short-circuit current (Isc) shown for them in step.
 * The ShortCurrentType setter asks the injected factory for a calculator, fills ManualIscEntry
 * according to the chosen type and switches transformer fields on or off in the property grid. The
 * bus voltage, impedance and capacity setters go through OnIscChanged, which either recalculates
 * or restores the remembered fixed value. ManualIscEntry and ManuallySetIsc share the Isc state:
 * the first is what the grid shows, the second keeps the user's fixed entry across type changes.
 */
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.IEEE519.Resources;
using Elsalix.PowerView.V3.Common.Mean;
using System.ComponentModel;
using System.Drawing;

namespace Elsalix.PowerView.Reporting.IEEE519
{
	/// <summary>
	/// User options for the IEEE 519 report. Changing the Isc inputs recalculates ManualIscEntry
	/// and changes which fields are visible in the property grid.
	/// </summary>
	public class IEEE519ReportSettings : NotifyReportSettingsBase, ISupportShortCurrent, IContactsLogos, IContacts, ISupportStartWeekDay
	{
		/// <summary>
		/// Assigned in the constructor before ShortCurrentType, because that setter calls
		/// GetCalculator on it, passing this object.
		/// </summary>
		readonly IShortCircuitCurrentCalculatorFactory _calculatorFactory;
		double _manualIsc;
		/// <summary>
		/// Null until the ShortCurrentType setter first runs; OnIscChanged skips recalculation
		/// while it is null.
		/// </summary>
		IShortCircuitCurrent _iscCalculator;
		Image _companyLogo;
		Image _clientLogo;
		bool _reportSettingsIncludeFlaggedEvents;
		ShortCurrentType _shortCurrentType;
		LocalizedStartDay _startDay;

		/// <summary>
		/// Returns the calculator cached by the last ShortCurrentType or OnIscChanged call.
		/// Properties that don't pass through those, such as ReportSettingsMaxLoadCurr, leave it as
		/// it was.
		/// </summary>
		public IShortCircuitCurrent GetCalculator()
		{
			return _iscCalculator;
		}

		#region General 

		/// <summary>
		/// When false, IEEE519ReportGenerator skips the whole main page with limits, summaries and
		/// contacts, so only the subreport pages remain.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[CustomCategory("General")]
		[Browsable(true)]
		[CustomDisplayName("Include_in_report")]
		[ReadOnly(false)]
		public bool IncludeGeneral { get; set; } = true;

		#endregion
		#region Volt harm and thd

		/// <summary>
		/// The transformer impedance defaults to 3 (%).
		/// </summary>
		double _reportSettingsTrafoImpedance = 3f;
		[CustomCategory("VoltageHarmAndThd")]
		[Browsable(true)]
		[CustomDisplayName("Include_in_report")]
		[RefreshProperties(RefreshProperties.All)]
		[ReadOnly(false)]
		public bool IncludeVoltHarmAndThd95 { get; set; } = true;

		#endregion
		#region Curr harm and thd 95
		[CustomCategory("CurrentHarmAndTdd95")]
		[Browsable(true)]
		[CustomDisplayName("Include_in_report")]
		[RefreshProperties(RefreshProperties.All)]
		[ReadOnly(false)]
		public bool IncludeCurrHarmAndThd95 { get; set; } = true;
		#endregion
		#region Curr harm and thd 99
		[CustomCategory("CurrentHarmAndTdd99")]
		[Browsable(true)]
		[CustomDisplayName("Include_in_report")]
		[RefreshProperties(RefreshProperties.All)]
		public bool IncludeCurrHarmAndTdd99 { get; set; } = true;
		#endregion
		#region Daily values graphs and table values 
		/// <summary>
		/// Hidden by default; the IsAdvancedReportSupported setter is what makes it browsable.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[CustomCategory("DailyReports")]
		[Browsable(false)]
		[CustomDisplayName("Include_in_report")]
		[ReadOnly(false)]
		public bool IncludeDailyReports { get; set; } = true;
		#endregion

		/// <summary>
		/// Setting ShortCurrentType here creates _iscCalculator and sets ManualIscEntry from the
		/// default Normal calculation.
		/// </summary>
		public IEEE519ReportSettings(IShortCircuitCurrentCalculatorFactory calculatorFactory)
		{
			_calculatorFactory = calculatorFactory;
			// ManuallySetIsc is still 0 here, so the first switch to IscFixed shows 0 until the
			// user enters a value. The initial calculation sees bus voltage and capacity at 0 and
			// impedance at 3.
			ShortCurrentType = ShortCurrentType.Normal;
		}
		/// <summary>
		/// Hidden from the grid. In this class it is written only by the ManualIscEntry setter
		/// while the type is IscFixed. It is read back whenever IscFixed is selected or an Isc
		/// input changes.
		/// </summary>
		[Browsable(false)]
		public double ManuallySetIsc { get; set; }

		#region General

		[RefreshProperties(RefreshProperties.All)]
		[CustomCategory("General")]
		[Browsable(true)]
		[CustomDisplayName("CompanyLogo")]
		[ReadOnly(false)]
		public Image CompanyLogo
		{
			get
			{
				return _companyLogo;
			}
			set
			{
				_companyLogo = value;
				OnPropertyChanged(nameof(CompanyLogo));
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[CustomCategory("General")]
		[Browsable(true)]
		[CustomDisplayName("ClientLogo")]
		[ReadOnly(false)]
		public Image ClientLogo
		{
			get
			{
				return _clientLogo;
			}
			set
			{
				_clientLogo = value;
				OnPropertyChanged(nameof(ClientLogo));
			}
		}

		[CustomCategory("General")]
		[Browsable(true)]
		[CustomDisplayName("IncFlagData")]
		[ReadOnly(false)]
		[RefreshProperties(RefreshProperties.All)]
		public bool ReportSettingsIncludeFlaggedEvents
		{
			get
			{
				return _reportSettingsIncludeFlaggedEvents;
			}
			set
			{
				_reportSettingsIncludeFlaggedEvents = value;
				// Interrupts can only be edited while flagged events are included.
				SetReadOnlyProperty(nameof(ReportSettingsIncludeInterrupts), !_reportSettingsIncludeFlaggedEvents);
				OnPropertyChanged(nameof(ReportSettingsIncludeFlaggedEvents));
			}
		}

		/// <summary>
		/// The generator passes this to the TDD calculator. Its read-only state is switched by the
		/// flagged-events setter.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[CustomCategory("General")]
		[Browsable(true)]
		[CustomDisplayName("IncludeInterrupt")]
		[ReadOnly(false)]
		public bool ReportSettingsIncludeInterrupts { get; set; } = false;

		[CustomCategory("General")]
		[RefreshProperties(RefreshProperties.All)]
		[CustomDisplayName("ShortCurrentTypeString")]
		[Browsable(true)]
		[ReadOnly(false)]
		public ShortCurrentType ShortCurrentType
		{
			get
			{
				return _shortCurrentType;
			}
			set
			{
				_shortCurrentType = value;
				// The calculator is fetched again for the new type before the branches use it.
				_iscCalculator = _calculatorFactory.GetCalculator(this);
				if (_shortCurrentType == ShortCurrentType.Normal)
				{
					// In Normal mode ManualIscEntry only shows the calculated value and is
					// read-only.
					ManualIscEntry = _iscCalculator.CalculateShortCircuitCurrent();
					SetBrowsableProperty(nameof(ReportSettingsBusVoltage), true);
					SetBrowsableProperty(nameof(ReportSettingsMaxLoadCurr), true);
					SetBrowsableProperty(nameof(ManualIscEntry), true);
					SetReadOnlyProperty(nameof(ManualIscEntry), true);
					SetBrowsableProperty(nameof(ReportSettingsTrafoImpedance), true);
					SetBrowsableProperty(nameof(ReportSettingsTrafoCapac), true);
				}
				else if (_shortCurrentType == ShortCurrentType.IscFixed)
				{
					// This is assigned while the type is already IscFixed, so the setter also
					// writes the same value back to ManuallySetIsc.
					ManualIscEntry = ManuallySetIsc;
					// Impedance and capacity are hidden because a fixed Isc does not come from
					// transformer data.
					SetBrowsableProperty(nameof(ReportSettingsBusVoltage), true);
					SetBrowsableProperty(nameof(ReportSettingsMaxLoadCurr), true);
					SetBrowsableProperty(nameof(ManualIscEntry), true);
					SetReadOnlyProperty(nameof(ManualIscEntry), false);
					SetBrowsableProperty(nameof(ReportSettingsTrafoImpedance), false);
					SetBrowsableProperty(nameof(ReportSettingsTrafoCapac), false);
				}
				else if (_shortCurrentType == ShortCurrentType.IscLessThan20)
				{
					// IscLessThan20 leaves ManualIscEntry unchanged and only hides it.
					SetBrowsableProperty(nameof(ReportSettingsBusVoltage), true);
					SetBrowsableProperty(nameof(ReportSettingsMaxLoadCurr), true);
					SetBrowsableProperty(nameof(ManualIscEntry), false);
					SetBrowsableProperty(nameof(ReportSettingsTrafoImpedance), false);
					SetBrowsableProperty(nameof(ReportSettingsTrafoCapac), false);
				}
				// For IscLessThan20, ManualIscEntry changes here: OnIscChanged fetches the
				// calculator for that type and stores its result. For Normal it repeats the
				// calculation just done, and for IscFixed it rewrites ManuallySetIsc.
				OnIscChanged();
			}
		}

		[RefreshProperties(RefreshProperties.All)]
		[CustomCategory("General")]
		[CustomDisplayName("StartDay")]
		[Browsable(true)]
		public LocalizedStartDay StartDay
		{
			get
			{
				return _startDay;
			}
			set
			{
				_startDay = value;
				OnPropertyChanged(nameof(StartDay));
			}
		}

		/// <summary>
		/// Turns the grid's localized selection into the StartDay value that ISupportStartWeekDay
		/// requires.
		/// </summary>
		public StartDay GetStartDay() => _startDay.GetStartDay();

		#endregion

		#region Transformer data
		[CustomCategory("TransformerData")]
		[Browsable(true)]
		[CustomDisplayName("BusVoltage")]
		[RefreshProperties(RefreshProperties.All)]
		[ReadOnly(false)]
		public double ReportSettingsBusVoltage
		{
			get
			{
				return _reportSettingsBusVoltage;
			}
			set
			{
				// No change notification is raised for the bus voltage itself; only ManualIscEntry
				// notifies, through OnIscChanged. The generator also uses this value to choose the
				// TDD criteria.
				_reportSettingsBusVoltage = value;
				OnIscChanged();
			}
		}

		[CustomCategory("TransformerData")]
		[Browsable(true)]
		[CustomDisplayName("TrafoImpedancePerc")]
		[RefreshProperties(RefreshProperties.All)]
		[ReadOnly(false)]
		public double ReportSettingsTrafoImpedance
		{
			get
			{
				return _reportSettingsTrafoImpedance;
			}

			set
			{
				_reportSettingsTrafoImpedance = value;
				OnIscChanged();
			}
		}

		/// <summary>
		/// Example: with type Normal, changing the impedance from 3 to 5 fetches a new calculator
		/// and overwrites ManualIscEntry. With IscFixed and ManuallySetIsc = 5000, the same change
		/// leaves ManualIscEntry at 5000.
		/// </summary>
		void OnIscChanged()
		{
			// For a fixed Isc, transformer changes never overwrite the value the user entered.
			if (_shortCurrentType == ShortCurrentType.IscFixed)
			{
				ManualIscEntry = ManuallySetIsc;
			}
			else if (_iscCalculator != null)
			{
				// The cached field is replaced, so GetCalculator returns the same calculator that
				// produced the latest ManualIscEntry.
				_iscCalculator = _calculatorFactory.GetCalculator(this);
				ManualIscEntry = _iscCalculator.CalculateShortCircuitCurrent();
			}
		}
		/// <summary>
		/// Both backing fields start at 0.
		/// </summary>
		double _reportSettingsBusVoltage;
		double _reportSettingsTrafoCapacity;

		[CustomCategory("TransformerData")]
		[Browsable(true)]
		[CustomDisplayName("TrafoCapac")]
		[RefreshProperties(RefreshProperties.All)]
		[ReadOnly(false)]
		public double ReportSettingsTrafoCapac
		{
			get
			{
				return _reportSettingsTrafoCapacity;
			}

			set
			{
				_reportSettingsTrafoCapacity = value;
				// Unlike bus voltage and impedance, capacity raises its own change notification
				// before Isc is recalculated.
				OnPropertyChanged(nameof(ReportSettingsTrafoCapac));
				OnIscChanged();
			}
		}

		[CustomCategory("TransformerData")]
		[RefreshProperties(RefreshProperties.All)]
		[CustomDisplayName("ManualIsc")]
		[Browsable(false)]
		[ReadOnly(false)]
		public double ManualIscEntry
		{
			get
			{
				return _manualIsc;
			}
			set
			{
				// Only fixed-mode edits are remembered in ManuallySetIsc, so switching back to
				// IscFixed restores the user's value instead of a calculated one.
				if (_shortCurrentType == ShortCurrentType.IscFixed)
				{
					ManuallySetIsc = value;
				}
				// Example: in Normal mode a calculated 1000 is stored only here, and
				// ManuallySetIsc keeps an earlier 5000. Switching back to IscFixed then shows 5000
				// again.
				_manualIsc = value;
				OnPropertyChanged(nameof(ManualIscEntry));
			}
		}

		/// <summary>
		/// Not routed through OnIscChanged, so changing it leaves Isc as it is. The generator uses
		/// it for the TDD calculator and the load current text.
		/// </summary>
		double _reportSettingsMaxLoadCurr;
		[CustomCategory("TransformerData")]
		[Browsable(true)]
		[CustomDisplayName("MaxDemandLoadCurr")]
		[RefreshProperties(RefreshProperties.All)]
		[ReadOnly(false)]
		public double ReportSettingsMaxLoadCurr
		{
			get
			{
				return _reportSettingsMaxLoadCurr;
			}
			set
			{
				_reportSettingsMaxLoadCurr = value;
				OnPropertyChanged(nameof(ReportSettingsMaxLoadCurr));
			}
		}

		#endregion

		/// <summary>
		/// Hidden from the grid; these contacts satisfy IContacts and are filled from outside this
		/// class.
		/// </summary>
		[Browsable(false)]
		[ReadOnly(false)]
		public Contact Company { get; set; }
		[Browsable(false)]
		[ReadOnly(false)]
		public Contact Client { get; set; }
		[Browsable(false)]
		[ReadOnly(false)]
		public bool IsAdvancedReportSupported 
		{ 
			// Starts false, matching the hidden default of IncludeDailyReports.
			get => _isAdvancedReportSupported;
			set
			{
				_isAdvancedReportSupported = value;
				// IncludeDailyReports is only visible when advanced reports are supported.
				SetBrowsableProperty(nameof(IncludeDailyReports), value);
			}
		}

		bool _isAdvancedReportSupported;
	}
}
