/*
 * Holds the user-editable options of a report and exposes them to a property grid through the
 * Browsable, ReadOnly, category and display-name attributes, raising a change notification after
 * each edit. The central flow is the short-circuit current. ShortCurrentType's setter asks the
 * injected factory for a calculator, passing this instance. It then computes the current into
 * ManualIscEntry and adjusts which transformer fields are shown. Later edits to bus voltage,
 * transformer impedance or capacity go through OnIscChanged, which recomputes the value only after
 * ShortCurrentType has created a calculator. In IscFixed mode it reapplies the stored manual value
 * instead.
 */
using Elsalix.PowerView.Presentation.Contacts;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.IEEE519;
using System;
using System.ComponentModel;
using System.Drawing;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    public class LanrimexReportSettings : NotifyReportSettingsBase, IContactsLogos, IContacts, ISupportShortCurrent, IReportInterval
    {
        /// <summary>
        /// Receives this whole instance on every call, so it can read the current type and
        /// transformer values when building a calculator.
        /// </summary>
        private readonly IShortCircuitCurrentCalculatorFactory _calculatorFactory;
        /// <summary>
        /// Backing value of ManualIscEntry, the displayed current. It is separate from
        /// ManuallySetIsc, which keeps only values entered in IscFixed mode.
        /// </summary>
        private double _manualIsc;
        /// <summary>
        /// Null until ShortCurrentType is first assigned; while null, OnIscChanged skips
        /// recalculation.
        /// </summary>
        private IShortCircuitCurrent _iscCalculator;
        private bool _includeGeneral = true;

        private Image _companyLogo;
        private Image _clientLogo;

        [Browsable(false)]
        public bool IsReportIntervalEnabled => true;
        /// <summary>
        /// Only stores the factory. No calculator is created here, so ManualIscEntry stays 0 and
        /// GetCalculator returns null until ShortCurrentType is assigned.
        /// </summary>
        public LanrimexReportSettings(IShortCircuitCurrentCalculatorFactory calculatorFactory)
        {
            _calculatorFactory = calculatorFactory;
        }

        /// <summary>
        /// Remembers the last value written to ManualIscEntry in IscFixed mode, so OnIscChanged can
        /// restore it after transformer edits.
        /// </summary>
        [Browsable(false)]
        public double ManuallySetIsc { get; set; }
        [RefreshProperties(RefreshProperties.All)]
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("Include_in_report")]
        [ReadOnly(false)]
        public bool IncludeGeneral
        {
            get
            {
                return _includeGeneral;
            }
            set
            {
                _includeGeneral = value;
                OnPropertyChanged("IncludeGeneral");
            }
        }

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
                OnPropertyChanged("CompanyLogo");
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
                OnPropertyChanged("ClientLogo");
            }
        }
        [Browsable(false)]
        public bool ReportSettingsIncludeInterrupts { get; set; }

        [Browsable(false)]
        public bool ReportSettingsIncludeFlaggedEvents { get; set; }
        
        private ShortCurrentType _shortCurrentType;
        [CustomCategory("General")]
        [RefreshProperties(RefreshProperties.All)]
        [CustomDisplayName("ShortCurrentTypeString")]
        [Browsable(false)]
        [ReadOnly(false)]
        public ShortCurrentType ShortCurrentType
        {
            get
            {
                return _shortCurrentType;
            }
            set
            {
                // The type is stored before the factory call, so the factory, which receives this
                // instance, reads the new type.
                _shortCurrentType = value;
                _iscCalculator = _calculatorFactory.GetCalculator(this);
                if (_shortCurrentType == ShortCurrentType.Normal)
                {
                    // In Normal mode the value is computed rather than typed. Writing it to
                    // ManualIscEntry does not touch ManuallySetIsc in this mode, and the field is
                    // then shown read-only next to the transformer inputs.
                    ManualIscEntry = _iscCalculator.CalculateShortCircuitCurrent();
                    SetBrowsableProperty("ReportSettingsBusVoltage", true);
                    SetBrowsableProperty("ReportSettingsMaxLoadCurr", true);
                    SetBrowsableProperty("ManualIscEntry", true);
                    SetReadOnlyProperty("ManualIscEntry", true);
                    SetBrowsableProperty("ReportSettingsTrafoImpedance", true);
                    SetBrowsableProperty("ReportSettingsTrafoCapac", true);
                }
                else
                {
                    throw new NotImplementedException();
                }
                OnPropertyChanged("ShortCurrentType");
            }
        }

        private DateTime _actualStartTime;
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("Start")]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        public DateTime ActualStartTime
        {
            get
            {
                return _actualStartTime;
            }
            set
            {
                _actualStartTime = value;
                OnPropertyChanged("ActualStartTime");
            }
        }

        private DateTime _actualStopTime;
        [CustomCategory("General")]
        [Browsable(true)]
        [CustomDisplayName("Stop")]
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        public DateTime ActualStopTime
        {
            get
            {
                return _actualStopTime;
            }
            set
            {
                _actualStopTime = value;
                OnPropertyChanged("ActualStopTime");
            }
        }

        private double _reportSettingsBusVoltage;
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
                _reportSettingsBusVoltage = value;
                // Each transformer input calls OnIscChanged instead of a plain notification, so
                // the displayed short-circuit current follows the edit.
                OnIscChanged();
            }
        }
        /// <summary>
        /// Starts at 3.0 rather than 0, so a calculation made before the user edits this field uses
        /// 3.0.
        /// </summary>
        private double _reportSettingsTrafoImpedance = 3.0;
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
        /// Returns the calculator from the last ShortCurrentType assignment or transformer edit, or
        /// null before ShortCurrentType has been set.
        /// </summary>
        public IShortCircuitCurrent GetCalculator()
        {
            return _iscCalculator;
        }

        private void OnIscChanged()
        {
            // Example: in IscFixed with ManuallySetIsc at 12.5, changing the bus voltage writes
            // 12.5 into ManualIscEntry. That setter stores 12.5 into ManuallySetIsc again, so the
            // entered value survives transformer edits.
            if (_shortCurrentType == ShortCurrentType.IscFixed)
            {
                ManualIscEntry = ManuallySetIsc;
                OnPropertyChanged("OnIscChanged");
                return; 
            }
            // A null calculator means ShortCurrentType was never set, and only the notification
            // below is raised. Otherwise a new calculator is requested for the updated settings
            // before recalculating.
            if (_iscCalculator != null)
            {
                _iscCalculator = _calculatorFactory.GetCalculator(this);
                ManualIscEntry = _iscCalculator.CalculateShortCircuitCurrent();
            }
            // Raised under the name OnIscChanged rather than the edited property's name.
            // ManualIscEntry's own setter raises its notification separately.
            OnPropertyChanged("OnIscChanged");
        }
        private double _reportSettingsTrafoCapacity;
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
                OnIscChanged();
            }
        }

        /// <summary>
        /// Declared read-only here as well; the Normal branch of ShortCurrentType also marks it
        /// read-only at run time.
        /// </summary>
        [CustomCategory("TransformerData")]
        [RefreshProperties(RefreshProperties.All)]
        [CustomDisplayName("ManualIsc")]
        [Browsable(true)]
        [ReadOnly(true)]
        public double ManualIscEntry
        {
            get
            {
                return _manualIsc;
            }
            set
            {
                // Only in IscFixed mode is the value also kept in ManuallySetIsc. In Normal mode
                // it is the calculated value and is not remembered as a manual entry.
                if (_shortCurrentType == ShortCurrentType.IscFixed) {
                    ManuallySetIsc = value;
                }
                _manualIsc = value;
                OnPropertyChanged("ManualIscEntry");
            }
        }

        private double _reportSettingsMaxLoadCurr;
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
                // Unlike the transformer inputs, this setter only notifies and does not call
                // OnIscChanged, so the short-circuit current is not recomputed.
                _reportSettingsMaxLoadCurr = value;
                OnPropertyChanged("ReportSettingsMaxLoadCurr");
            }
        }

        [Browsable(false)]
        [ReadOnly(false)]
        public Contact Company { get; set; }
        [Browsable(false)]
        [ReadOnly(false)]
        public Contact Client { get; set; }
    }
}
