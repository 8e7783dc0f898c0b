/*
 * Builds the page for one remote recorder: a property grid with that recorder's part of the
 * instrument settings, above a row of command buttons that each run a command batch. A click shows
 * progress and starts its batch. The batch's finish callback comes back through Finished, which
 * moves to the UI thread, reports success or error and stops the progress. Polled status arrives
 * through UpdateRecorderStatusInfo and sets which buttons, and whether the grid, are enabled.
 * UpdateDataSource reloads the grid when new settings are read. Subclasses only choose the title,
 * node name, settings part and whether a trigger exists.
 */
using System;
using System.Windows.Forms;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// The page of one V3 recorder: its settings as an editable property sheet and the start,
    /// stop and (where the recorder has one) trigger commands, enabled from the polled status
    /// as the transient XT page does.
    /// </summary>
    internal abstract class RecorderCommandsUC : RecorderUC
    {
        /// <summary>
        /// Decides from each polled status which commands are allowed; on the waveform page it is
        /// the waveform status.
        /// </summary>
        private readonly IRecorderStatus _status;
        private readonly string _recorderText;
        private readonly PropertyGrid _settings = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly FlowLayoutPanel _commands = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        /// <summary>
        /// _trigger stays null when no trigger batch is given, so every later use of it checks for
        /// null first.
        /// </summary>
        private readonly Button _start, _stop, _trigger;

        protected RecorderCommandsUC(string recorderText, IRecorderStatus status,
            CommandBatch<RecorderStatusInfo, StartRecorderControllerErrorParams> start,
            CommandBatch<RecorderStatusInfo, StopRecorderControllerErrorParams> stop,
            CommandBatch<RecorderStatusInfo, TriggerRecorderControllerErrorParams> trigger)
        {
            _recorderText = recorderText;
            _status = status;
            // The Fill grid is added before the Top button row, so docking lays out the row first
            // and the grid takes the remaining space.
            Controls.Add(_settings);
            Controls.Add(_commands);
            _start = AddCommand(start, "Start", "StartingNoCaps");
            _stop = AddCommand(stop, "Stop", "StoppingNoCaps");
            _trigger = trigger == null ? null : AddCommand(trigger, "Trigger", "TriggeringNoCaps");
        }

        /// <summary>
        /// The part of the instrument's settings this recorder uses.
        /// </summary>
        protected abstract object GetSettings(ProjectUIF_PARAMS projectUifParams);

        /// <summary>
        /// Creates the button disabled, so nothing can run before the first status arrives. Both
        /// finish callbacks of the batch go to Finished; the error details are dropped and only a
        /// fixed message is shown.
        /// </summary>
        private Button AddCommand<TError>(CommandBatch<RecorderStatusInfo, TError> controller, string text, string progressKey)
        {
            var button = new Button { Text = text, AutoSize = true, Enabled = false };
            button.Click += (s, e) =>
            {
                // The progress text is the recorder title followed by the localized verb, for
                // example the transient title and then the text for TriggeringNoCaps.
                OnProgress_Started($@"{_recorderText} {Localization.GetString(progressKey)}");
                controller.Start();
            };
            controller.FinishedCallbackSuccess = status => Finished(true);
            controller.FinishedCallbackError = error => Finished(false);
            _commands.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Batch callbacks may arrive off the UI thread. In that case the call is re-posted with
        /// BeginInvoke, so the events and the progress stop are always raised on the UI thread.
        /// </summary>
        private void Finished(bool success)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Finished(success)));
                return;
            }
            if (success)
                OnReceivedStatusSuccess(this, new RecorderTextEventArgs($@"{Localization.GetString("UpdaterDone")} {DateTime.Now}"));
            else
                OnReceivedStatusError(this, new RecorderTextEventArgs(Localization.GetString("RemConfErrorCannotChange")));
            // Runs after either outcome, so each progress start shown on a click is matched by
            // exactly one stop.
            OnProgress_Stopped();
        }

        public override void UpdateRecorderStatusInfo(RecorderStatusInfo recorderStatus)
        {
            // Settings change only while the recorder can be started.
            _start.Enabled = _settings.Enabled = _status.IsReadyToStart(recorderStatus);
            _stop.Enabled = _status.IsReadyToStop(recorderStatus);
            if (_trigger != null) _trigger.Enabled = _status.IsReadyToTrigger(recorderStatus);
        }

        public override void UpdateDataSource(ProjectUIF_PARAMS projectUifParams)
        {
            // A null part is not expanded, and assigning null to SelectedObject leaves the grid
            // empty.
            var settings = GetSettings(projectUifParams);
            if (settings != null) RemoteSetupView.ExpandNestedSettings(settings);
            _settings.SelectedObject = settings;
        }
    }

    internal class WaveformRecorderUC : RecorderCommandsUC
    {
        public WaveformRecorderUC(FileVersion fileVersion, IWaveformRecorderStatus waveformStatus, ITransientRecorderStatus transientStatus,
            StartRecorderController start, StopRecorderController stop, TriggerRecorderController trigger)
            : base(Localization.GetString("RecorderWaveform"), waveformStatus, start, stop, trigger)
        {
        }

        public override string RecorderName => "NodeWave";

        protected override object GetSettings(ProjectUIF_PARAMS projectUifParams) => projectUifParams.WAVE_RECORD_PARAMS;
    }

    internal class TransientRecorderUC : RecorderCommandsUC
    {
        public TransientRecorderUC(FileVersion fileVersion, TransientSettingsProvider transientSettingsProvider, ITransientRecorderStatus status,
            LevelRangeFactory levelRangeFactory, TransientRecorderSettings settings,
            StartRecorderController start, StopRecorderController stop, TriggerRecorderController trigger)
            : base(Localization.GetString("TransientRecorder"), status, start, stop, trigger)
        {
        }

        public override string RecorderName => "NodeTransient";

        protected override object GetSettings(ProjectUIF_PARAMS projectUifParams) => projectUifParams.TRANSIENTS_RECORD_PARAMS;
    }

    internal class EmeterRecorderUC : RecorderCommandsUC
    {
        public EmeterRecorderUC(IEmeterConstants constants, FileVersion fileVersion,
            StartRecorderController start, StopRecorderController stop, IEmeterRecorderStatus status)
            : base(Localization.GetString("RecorderTypeEmeter"), status, start, stop, null)
        {
        }

        public override string RecorderName => "NodeEmeter";

        protected override object GetSettings(ProjectUIF_PARAMS projectUifParams) => projectUifParams.EMETER_PARAMS;
    }
}
