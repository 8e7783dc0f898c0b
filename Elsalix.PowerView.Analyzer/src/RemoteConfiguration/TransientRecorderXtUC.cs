/*
 * Drives a remote transient recorder from three buttons. Start, Trigger and Stop each begin a
 * progress display and call Start on their own injected controller. Each controller reports back
 * through a success or error callback set in the constructor, and every callback raises the
 * inherited status event and ends the progress display. UpdateRecorderStatusInfo uses the injected
 * status object to decide which buttons and which part of the setup area can be used.
 * UpdateDataSource fills the embedded setup control from project parameters.
 */
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Utils;
using System;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.Analyzer.Properties;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    partial class TransientRecorderXtUC : RecorderUC
    {
        private readonly StartRecorderController _startRecorderController;
        private readonly StopRecorderController _stopRecorderController;
        private readonly TriggerRecorderController _triggerRecorderController;
        private readonly TransientSettingsProvider _transientSettingsProvider;
        private readonly FileVersion _fileVersion;
        private readonly ITransientRecorderStatus _transientRecorderStatus;

        public TransientRecorderXtUC(
            ITransientRecorderStatus transientRecorderStatus,
            StartRecorderController startRecorderController,
            StopRecorderController stopRecorderController,
            TriggerRecorderController triggerRecorderController,
            TransientSettingsProvider transientSettingsProvider,
            FileVersion fileVersion)
        {
            // This must run first, because the status and data-source methods below use the
            // designer-created buttons and transRecSetup.
            InitializeComponent();

            this._transientRecorderStatus = transientRecorderStatus;

            _startRecorderController = startRecorderController;
            _stopRecorderController = stopRecorderController;
            _triggerRecorderController = triggerRecorderController;
            _transientSettingsProvider = transientSettingsProvider;
            _fileVersion = fileVersion;

            // The callbacks are set with = rather than +=. Any handler set earlier on the same
            // controller object is therefore replaced, and its results reach only this panel.
            this._startRecorderController.FinishedCallbackSuccess = this.RecordStart_Success;
            this._startRecorderController.FinishedCallbackError = this.RecordStart_Error;

            this._stopRecorderController.FinishedCallbackSuccess = this.RecordStop_Success;
            this._stopRecorderController.FinishedCallbackError = this.RecordStop_Error;

            this._triggerRecorderController.FinishedCallbackSuccess = this.Trigger_Success;
            this._triggerRecorderController.FinishedCallbackError = this.Trigger_Error;
        }

        /// <summary>
        /// If a handler is called off the UI thread, it posts itself again with BeginInvoke and
        /// returns, so the body runs only on the UI thread. All six handlers use the same pattern.
        /// </summary>
        private void Trigger_Error(TriggerRecorderControllerErrorParams obj)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(() => { Trigger_Error(obj); }));
                return;
            }

            // The error parameters are not read. Every failure shows the same localized message,
            // and OnProgress_Stopped then closes the progress display opened by the button click.
            this.OnReceivedStatusError(this, new RecorderTextEventArgs(Localization.GetString("RemConfErrorCannotChange")));
            this.OnProgress_Stopped();
        }

        private void Trigger_Success(RecorderStatusInfo obj)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(() => { Trigger_Success(obj); }));
                return;
            }

            // The status argument is ignored. The message is the localized done text followed by
            // DateTime.Now, formatted with the current culture's default format.
            this.OnReceivedStatusSuccess(this, new RecorderTextEventArgs($@"{Localization.GetString("UpdaterDone")} {DateTime.Now}"));
            this.OnProgress_Stopped();
        }

        private void RecordStop_Error(StopRecorderControllerErrorParams obj)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(() => { RecordStop_Error(obj); }));
                return;
            }

            this.OnReceivedStatusError(this, new RecorderTextEventArgs(Localization.GetString("RemConfErrorCannotChange")));
            this.OnProgress_Stopped();
        }

        private void RecordStop_Success(RecorderStatusInfo obj)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(() => { RecordStop_Success(obj); }));
                return;
            }

            this.OnReceivedStatusSuccess(this, new RecorderTextEventArgs($@"{Localization.GetString("UpdaterDone")} {DateTime.Now}"));
            this.OnProgress_Stopped();
        }

        private void RecordStart_Error(StartRecorderControllerErrorParams obj)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(() => { RecordStart_Error(obj); }));
                return;
            }

            this.OnReceivedStatusError(this, new RecorderTextEventArgs(Localization.GetString("RemConfErrorCannotChange")));
            this.OnProgress_Stopped();
        }

        private void RecordStart_Success(RecorderStatusInfo obj)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(() => { RecordStart_Success(obj); }));
                return;
            }

            this.OnReceivedStatusSuccess(this, new RecorderTextEventArgs($@"{Localization.GetString("UpdaterDone")} {DateTime.Now}"));
            this.OnProgress_Stopped();
        }

        public override string RecorderName
        {
            get
            {
                // This fixed identifier is returned unchanged to the base class.
                return "NodeTransient";
            }
        }

        public override void UpdateRecorderStatusInfo(RecorderStatusInfo recorderStatus)
        {
            // At most one of the three branches below runs. The trigger check after them runs on
            // its own and can change what the branch set.
            if (_transientRecorderStatus.IsReadyToStart(recorderStatus))
            {
                btnTrigger.Enabled = false;
                btnStop.Enabled = false;
                btnStartRecorder.Enabled = true;
                transRecSetup.Enabled = true;
                groupBox1.Enabled = true;

                // Start stays disabled whenever the general or waveform status is anything other
                // than UNKNOWN (no status for that recorder), even though the recorder is ready to start.
                if (recorderStatus.GeneralStatus != RecorderStatusEnum.UNKNOWN ||
                    recorderStatus.WaveformStatus != RecorderStatusEnum.UNKNOWN)
                {
                    btnStartRecorder.Enabled = false;
                }
            }
            else if (_transientRecorderStatus.IsReadyToStop(recorderStatus))
            {
                // In this branch, Trigger and groupBox1 keep whatever Enabled state they already
                // had, and only the trigger check below can turn Trigger on.
                btnStop.Enabled = true;
                btnStartRecorder.Enabled = false;
                transRecSetup.Enabled = false;
            }
            else
            {
                // In this branch, Stop and transRecSetup keep their previous Enabled state.
                groupBox1.Enabled = false;
                btnStartRecorder.Enabled = false;
                btnTrigger.Enabled = false;
            }

            // This check overrides the earlier branches. For example, a status that is both ready
            // to start and ready to trigger ends with Trigger enabled and the setup locked, even
            // though the first branch had disabled Trigger.
            if (_transientRecorderStatus.IsReadyToTrigger(recorderStatus))
            {
                transRecSetup.Enabled = false;
                btnTrigger.Enabled = true;
            }
        }

        public override void UpdateDataSource(ProjectUIF_PARAMS projectUifParams)
        {
            // CLAMP_N supplies the current clamp and CLAMP_PH1 the voltage clamp. Init takes
            // voltage before current, which is the reverse of the order in which they are created
            // here.
            PowerMasterClampData current = projectUifParams.CLAMP_N.CreateFrom();
            PowerMasterClampData voltage = projectUifParams.CLAMP_PH1.CreateFrom();

            transRecSetup.Init(voltage, current, projectUifParams, _transientSettingsProvider, _fileVersion);
        }

        private void btnStartRecorder_Click(object sender, EventArgs e)
        {
            // The progress display starts before the controller call, and the matching
            // OnProgress_Stopped comes from whichever callback the controller invokes. If neither
            // callback runs, the progress display stays open.
            OnProgress_Started($@"{Localization.GetString("TransientRecorder")} {Localization.GetString("StartingNoCaps")}");
            _startRecorderController.Start();
        }

        private void btnTrigger_Click(object sender, EventArgs e)
        {
            OnProgress_Started($@"{Localization.GetString("TransientRecorder")} {Localization.GetString("TriggeringNoCaps")}");
            // The Trigger and Stop clicks follow the same order: progress text first, then the
            // controller's Start.
            _triggerRecorderController.Start();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            OnProgress_Started($@"{Localization.GetString("TransientRecorder")} {Localization.GetString("StoppingNoCaps")}");
            _stopRecorderController.Start();
        }
    }
}
