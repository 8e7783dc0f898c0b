/*
 * A user control for editing transient recorder triggers (voltage and current levels and envelopes
 * for phase and neutral) plus the store mode and maximum record count. The designer binds the
 * numeric fields to a TransientSettingsBinding source and the store-mode controls to the project
 * parameters; Init swaps in the real objects and caches clamp, ratio and nominal-voltage data.
 * UpdateBindingsPh and UpdateBindingsN then turn that cached data into the allowed range of each
 * numeric field. The two are run again whenever Select_N_GND changes, because the reference
 * voltage depends on it.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.PV;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.Settings;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public partial class TransientRecorderXtSetup : UserControl
    {
        private readonly TransientRecorderSettings _settingsProvider = new TransientRecorderSettings();   

        private double _nominalV;
        private double _currentPh;
        private double _currentN;
        private float _uRatio;
        private double _iRatioN;
        private double _iRatioPh;
        private int _trikot;

        private IlevelRangeFactory _levelRange;

        private bool _areClampsSmartN;
        private bool _areClampsSmartPh;

        private FileVersion _fileVersion;

        public TransientRecorderXtSetup()
        {
            InitializeComponent();
        }
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The item list is requested for a PowerMaster with firmware -1, not for _fileVersion.
            // The handler is attached after DataSource is set, so the selection change caused by
            // filling the list does not reach it.
            cbStoreMode.DataSource = _settingsProvider.GetStoreModeItems(new FileVersion((int)PVInstrument.PowerMaster, -1));
            cbStoreMode.SelectedValueChanged += StoreModeOnCurrentItemChanged;
        }

        public void Init(PowerMasterClampData clampPhData, PowerMasterClampData clampNData, ProjectUIF_PARAMS projectUifParams, V3.Common.TransientSettingsProvider transientSettingsProvider, FileVersion fileVersion)
        {
            _fileVersion = fileVersion;

            // Recomputes every range when Select_N_GND changes, since GetReferenceVoltage reads it
            // through bSetttings.
            projectUifParams
                .OnPropertyChanged(x => x.Select_N_GND)
                .Subscribe((x) =>
                {
                    UpdateBindingsPh();
                    UpdateBindingsN();
                });

            if (transientSettingsProvider.IsStoreModeSupported())
            {
                numberOfRecordsPanel.Visible = true;
            }

            // Both binding sources must point at the same projectUifParams, because
            // GetReferenceVoltage reads the settings back through bSetttings.
            transientSource.DataSource = new TransientSettingsBinding(projectUifParams);
            bSetttings.DataSource = projectUifParams;

            SystemExtensions.TryParseDouble(projectUifParams.NOMINAL_VOLTAGE, out _nominalV);

            _areClampsSmartN = clampNData.Type == PowerMasterClampType.Smart;
            _areClampsSmartPh = clampPhData.Type == PowerMasterClampType.Smart;

            _levelRange = new LevelRangeXtFactory();

            _currentN = clampNData.AmperPerVolt;
            _currentPh = clampPhData.AmperPerVolt;
            // The cast forces floating-point division, e.g. 1000 / 5 gives 200. A zero secondary
            // gives infinity or NaN instead of throwing.
            _iRatioN = ((double)clampNData.TrafoPrimI / clampNData.TrafoSecI);
            _iRatioPh = ((double)clampPhData.TrafoPrimI / clampPhData.TrafoSecI);

            var uRatioNum = projectUifParams.GetVoltageRatio().Item1;
            int uRatioNumVal = 0;
            
            SystemExtensions.TryParseInt(uRatioNum, out uRatioNumVal);

            int uRatioDenum = 0;
            var uRatioDenumText = projectUifParams.GetVoltageRatio().Item2;
            SystemExtensions.TryParseInt(uRatioDenumText, out uRatioDenum);

            // For example, "20000" over "100" gives 200. A zero denominator yields infinity or
            // NaN, not an exception.
            _uRatio = (float)uRatioNumVal / uRatioDenum;

            SystemExtensions.TryParseInt(projectUifParams.TRIKOT_STAR_FACTOR_ID, out _trikot);

            UpdateBindingsPh();
            UpdateBindingsN();

            var storeMode = projectUifParams.TRANSIENTS_RECORD_PARAMS.STORE_MODE;
            cbStoreMode.SelectedItem = storeMode;

            if (numberOfRecordsPanel.Visible)
            {
                // int.Parse throws on a non-numeric MAX_NUM, and a value outside the designer's
                // 200 to 1500 range makes NumericUpDown throw.
                nudTransientsCount.Value = int.Parse(projectUifParams.TRANSIENTS_RECORD_PARAMS.MAX_NUM);
            }
        }
        

        private void StoreModeOnCurrentItemChanged(object sender, EventArgs e)
        {
            var item = (sender as ComboBox).SelectedItem as ComboboxItem;
            if (item == null)
                return;

            // The count field is shown only when the selected item's Value is the string "2". The
            // cast throws if Value is not a string.
            nudTransientsCount.Visible = (string)item.Value == 2.ToString();
        }

        private double GetReferenceVoltage()
        {
            double ret = _nominalV;

            // Only PowerMaster firmware 6 or later with Select_N_GND "1" and CONNECTION "2" or "4"
            // switches to the rounded phase-to-neutral value, e.g. 400 / √3 ≈ 230.94 gives 231.
            if (_fileVersion.InstrumentId == (int)PVInstrument.PowerMaster && _fileVersion.FirmwareId >= 6)
            {
                var param = (IProjectUIF_PARAMS)bSetttings.DataSource;

                if (param.Select_N_GND == 1.ToString() && (param.CONNECTION == 2.ToString() || param.CONNECTION == 4.ToString()))
                {
                    ret = Math.Round(ret / Math.Sqrt(3));
                }
            }

            return ret;
        }

        /// <summary>
        /// The voltage fields use the star factor and voltage ratio with the reference voltage. The
        /// current fields pass 0 instead of the star factor and use the phase clamp's transformer
        /// ratio and amps per volt.
        /// </summary>
        private void UpdateBindingsPh()
        {
            var nomVoltage = GetReferenceVoltage();
            var voltageRange = _levelRange.GetRange(PVTriggerEnum.UC, _trikot, _uRatio, _areClampsSmartPh).GetVoltageRange(nomVoltage);
            lvlVoltage.Init(voltageRange, Unit.Volts);

            voltageRange = _levelRange.GetRange(PVTriggerEnum.ICE, _trikot, _uRatio, _areClampsSmartPh).GetVoltageRange(nomVoltage);
            envVoltage.Init(voltageRange, Unit.Volts);

            var curentRange = _levelRange.GetRange(PVTriggerEnum.ICE, 0, _iRatioPh, _areClampsSmartPh).GetCurrentRange(_currentPh);
            envCurrent.Init(curentRange, Unit.Amps);

            curentRange = _levelRange.GetRange(PVTriggerEnum.IC, 0, _iRatioPh, _areClampsSmartPh).GetCurrentRange(_currentPh);
            lvlCurrent.Init(curentRange, Unit.Amps);
        }

        private void UpdateBindingsN()
        {
            var nomVoltage = GetReferenceVoltage();

            var range = _levelRange.GetRange(PVTriggerEnum.UC, _trikot, _uRatio, _areClampsSmartN);
            var voltageRange = range.GetVoltageRange(nomVoltage);
            
            // Keeps the upper bound of the UC range but fixes the lower bound at 1.
            lvlVoltageN.Init(new Range<double>(1, voltageRange.To), Unit.Volts);

            var curentRange = _levelRange.GetRange(PVTriggerEnum.ICE, 0, _iRatioN, _areClampsSmartN).GetCurrentRange(_currentN);
            envCurrentN.Init(curentRange, Unit.Amps);

            curentRange = _levelRange.GetRange(PVTriggerEnum.IC, 0, _iRatioN, _areClampsSmartN).GetCurrentRange(_currentN);
            lvlCurrentN.Init(curentRange, Unit.Amps);
        }
    }
}
