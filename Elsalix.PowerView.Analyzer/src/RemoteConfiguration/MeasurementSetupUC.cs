/*
 * Builds the measurement setup page of V3 remote configuration. MeasurementComboboxBuilder turns
 * instrument support and the wiring and synchronisation logic into combo items. The page adds one
 * labelled drop-down row per setting; each combo keeps its getter in Tag and its setter in its
 * commit handler. UpdateDataSource binds a ProjectUIF_PARAMS object and selects the matching item
 * in each combo, and later user choices write straight into that object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.Common.Interfaces;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Logic;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// The first page of the V3 recorder tree: how the instrument is connected (phase wiring,
    /// system frequency, synchronisation) and the nominal voltage with the voltage ratio. It can
    /// be changed only while the general recorder can be started; a new frequency is passed on
    /// to the recorders, whose duration choices depend on it.
    /// </summary>
    internal class MeasurementSetupUC : UserControl, IRecorderUC
    {
        /// <summary>
        /// Read on each status update to decide whether the page can be edited.
        /// </summary>
        private readonly IRecorderStatusContainer _recorderStatus;
        private readonly IChangeVoltageRatio _voltageRatio;
        private readonly ComboBox _phaseWiring = NewCombo(), _frequency = NewCombo(), _synchronization = NewCombo();
        private readonly TableLayoutPanel _layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
        /// <summary>
        /// Set by UpdateDataSource; until then combo choices write nothing.
        /// </summary>
        private ProjectUIF_PARAMS _parameters;

        /// <summary>
        /// Bound in UpdateDataSource to the same parameters, together with the voltage ratio
        /// handler.
        /// </summary>
        public readonly UCNominalVoltage ucNominalVoltage = new UCNominalVoltage { Dock = DockStyle.Top };

        public event EventHandler<FrequencyEventArgs> FrequencyChanged;

        public MeasurementSetupUC(FileVersion fileVersion, MeasurementComboboxBuilder comboboxBuilder, IRecorderStatusContainer recorderStatus,
            MeasurementSupportedSettings supportedSettings, IChangeVoltageRatio voltageRatio)
        {
            _recorderStatus = recorderStatus;
            _voltageRatio = voltageRatio;
            AddRow(Localization.GetString("InfoItemMeasSettingsConnection"), _phaseWiring, comboboxBuilder.GetPhaseWiringItems(), p => p.CONNECTION, (p, v) => p.CONNECTION = v);
            AddRow(Localization.GetString("InfoItemMeasSettingsFrequency"), _frequency, comboboxBuilder.GetFrequencyItems(), p => p.SYSTEM_FREQUENCY, (p, v) =>
            {
                p.SYSTEM_FREQUENCY = v;
                // The value is an invariant-culture number string made by GetFrequencyItems, such
                // as "60", so it parses the same in every culture; listeners receive 60.0 after
                // the parameter has been written.
                FrequencyChanged?.Invoke(this, new FrequencyEventArgs(double.Parse(v, CultureInfo.InvariantCulture)));
            });
            AddRow(Localization.GetString("InfoItemMeasSettingsFrequencySync"), _synchronization, comboboxBuilder.GetSynchronizationItems(), p => p.SYNCHRONIZATION, (p, v) => p.SYNCHRONIZATION = v);
            // Both are docked Top, and the control added last is docked first, so _layout sits
            // above ucNominalVoltage.
            Controls.Add(ucNominalVoltage);
            Controls.Add(_layout);
        }

        public string RecorderName => "NodeMeasurementSetup";

        private static ComboBox NewCombo() => new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };

        private void AddRow(string text, ComboBox combo, IList<ComboboxItem> items, Func<ProjectUIF_PARAMS, string> get, Action<ProjectUIF_PARAMS, string> set)
        {
            // Items are filled once here; UpdateDataSource only changes the selection.
            combo.Items.AddRange(items.Cast<object>().ToArray());
            // Tag keeps the getter so UpdateDataSource can read each combo's own parameter in one
            // loop.
            combo.Tag = get;
            // SelectionChangeCommitted fires only for user choices, not when UpdateDataSource sets
            // SelectedItem in code, so loading data writes nothing back and raises no
            // FrequencyChanged.
            combo.SelectionChangeCommitted += (s, e) =>
            {
                if (_parameters != null && combo.SelectedItem != null) set(_parameters, (string)((ComboboxItem)combo.SelectedItem).Value);
            };
            _layout.Controls.Add(new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left });
            _layout.Controls.Add(combo);
        }

        public void UpdateRecorderStatusInfo(RecorderStatusInfo recorderStatus)
        {
            // The page is disabled unless the general recorder is ready to start.
            Enabled = _recorderStatus.GeneralRecorderStatus.IsReadyToStart(recorderStatus);
        }

        public void UpdateDataSource(ProjectUIF_PARAMS projectUifParams)
        {
            _parameters = projectUifParams;
            foreach (var combo in new[] { _phaseWiring, _frequency, _synchronization })
            {
                var value = ((Func<ProjectUIF_PARAMS, string>)combo.Tag)(projectUifParams);
                // A stored value with no matching item, such as a frequency the instrument does
                // not support, leaves the combo with no selection.
                combo.SelectedItem = combo.Items.Cast<ComboboxItem>().FirstOrDefault(i => (string)i.Value == value);
            }
            ucNominalVoltage.UpdateDataSource(projectUifParams, _voltageRatio);
        }
    }

    /// <summary>
    /// The choices of the measurement setup page that the connected instrument supports, each
    /// shown with its text and carrying the value the instrument's settings store.
    /// </summary>
    internal class MeasurementComboboxBuilder
    {
        /// <summary>
        /// Offered in this order, each only where the instrument supports it.
        /// </summary>
        private static readonly int[] Frequencies = { 50, 60, 400, 55 };
        private readonly ISettingSupported<PhaseWiring> _phaseWiringSupported;
        private readonly ISettingSupported<int> _frequencySupported;
        private readonly IPhaseWiringLogic _phaseWiringLogic;
        private readonly ISynchronizationLogic _synchronizationLogic;

        public MeasurementComboboxBuilder(ISettingSupported<PhaseWiring> phaseWiringSupported, ISettingSupported<int> frequencySupported,
            IPhaseWiringLogic phaseWiringLogic, ISynchronizationLogic synchronizationLogic)
        {
            _phaseWiringSupported = phaseWiringSupported;
            _frequencySupported = frequencySupported;
            _phaseWiringLogic = phaseWiringLogic;
            _synchronizationLogic = synchronizationLogic;
        }

        /// <summary>
        /// The wirings the settings can store (connection codes 1 and up) that the instrument supports.
        /// </summary>
        public IList<ComboboxItem> GetPhaseWiringItems()
        {
            // Codes "1" to "7" are tried; a code the logic maps to Unknown, or a wiring the
            // instrument does not support, is dropped. The code string is kept as the value and
            // the localised wiring name as the text.
            return Enumerable.Range(1, 7)
                .Select(code => code.ToString(CultureInfo.InvariantCulture))
                .Select(code => new { code, wiring = _phaseWiringLogic.GetPhaseWiring(code) })
                .Where(x => x.wiring != PhaseWiring.Unknown && _phaseWiringSupported.IsSupported(x.wiring))
                .Select(x => new ComboboxItem(Localization.GetPhaseWiring(x.wiring), x.code))
                .ToList();
        }

        public IList<ComboboxItem> GetFrequencyItems()
        {
            return Frequencies.Where(_frequencySupported.IsSupported)
                .Select(f => new ComboboxItem(f + " " + Localization.GetUnit(Unit.Hertz, UnitPrefix.None), f.ToString(CultureInfo.InvariantCulture)))
                .ToList();
        }

        public IList<ComboboxItem> GetSynchronizationItems()
        {
            // Voltage comes first; the text key is "QType" plus the enum name, such as
            // "QTypeVoltage", and the value is what the synchronisation logic returns for that
            // quantity.
            return new[] { QuantityType.Voltage, QuantityType.Current }
                .Select(q => new ComboboxItem(Localization.GetString("QType" + q), _synchronizationLogic.GetSynchronization(q)))
                .ToList();
        }
    }

    /// <summary>
    /// The connected instrument as the measurement setup page sees it.
    /// </summary>
    internal class MeasurementSupportedSettings
    {
        public MeasurementSupportedSettings(FileVersion fileVersion, int protocolVersion, Dealer dealer, PVInstrument model)
        {
            FileVersion = fileVersion;
            ProtocolVersion = protocolVersion;
            Dealer = dealer;
            Model = model;
        }

        public FileVersion FileVersion { get; }
        public int ProtocolVersion { get; }
        public Dealer Dealer { get; }
        public PVInstrument Model { get; }
    }
}
