/*
 * Edits a remote instrument's configuration in a Windows Forms dialog and exchanges it with the
 * device over Port. Each button starts a background task that runs Sequence, which opens the port
 * and detects the model through an event-driven parser. It then runs one action that sends a chain
 * of protocol commands through HandleAllProtocols and SendAndGetResponse, and the views are
 * refreshed only when every reply was valid. The shared RemoteData instance is swapped on the UI
 * thread under a lock, with handlers and bindings removed before the swap and added after it. A
 * one-second timer keeps the predicted instrument clock, stored as an offset from the PC clock,
 * and a sync flag tracks whether local edits or failed exchanges leave the form differing from the
 * device.
 */
using Elsalix.PowerView;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.RemoteConfiguration.Data;
using Elsalix.PowerView.RemoteConfiguration.Rules;
using ResultType = Elsalix.PowerView.RemoteConfiguration.Rules.ResultType;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
	/// <summary>
	/// Members such as CurrentData, Port, Closing, CancelRequest, Working and CommError are not
	/// declared here and come from PQRemoteCFBase. The button handlers run on the UI thread, while
	/// the device work runs on task threads, so most UI helpers below post themselves back with
	/// BeginInvoke.
	/// </summary>
	public class PQRemoteConfigForm : PQRemoteCFBase
	{
        /// <summary>
        /// Stages of instrument model detection that the State property can hold.
        /// </summary>
        public enum CommState
        {
            Idle,
            DetectingInstModel,
            InstModelDetected,
        }

        protected CommState State { get; set; }

        /// <summary>
        /// Guards _timeMismatch. The worker thread writes it after detection, and the UI thread
        /// reads it on every timer tick and binding refresh.
        /// </summary>
        readonly object _instTimeLock = new object();

        /// <summary>
        /// Recorder views found on the recorder tab. The array is filled once in the constructor
        /// and stays null in design mode.
        /// </summary>
        private RemoteRecorderView[] _recorders;

		public PQRemoteConfigForm(bool allowDebug)
		{
			// Set before InitializeComponent so the controls created there inherit the system
			// message-box font.
			Font = SystemFonts.MessageBoxFont;
			InitializeComponent();
			// In the designer, the form stops after InitializeComponent so no data or port is
			// touched.
			if ((Site != null) && (Site.DesignMode))
			{
				return;
			}

			// Collects every recorder view on the recorder tab once. Visibility and enabling later
			// loop over this array.
			_recorders = tabRecorder.Controls.OfType<RemoteRecorderView>().ToArray();
            // Clear requests raised by the setup view go to the confirm-and-clear handler below.
            remoteSetupView.ClearMemoryRequested += remoteSetupView_ClearMemoryRequested;

			// Starts with an empty data set. The swap attaches handlers and bindings, starts the
			// instrument time timer and leaves the form marked not synchronized.
			SwapCurrentDataInstance(new RemoteData());
            btnToggleDebug.Visible = allowDebug;
            CurrentFilename = "";
			// Refreshes the sync label from the current Working and sync flags.
			SetSyncStatus();
		}

        /// <summary>
        /// Asks the user to confirm, naming the parts that the clear flags select, and then runs
        /// the clear as a background sequence.
        /// </summary>
        private void remoteSetupView_ClearMemoryRequested(object sender, EventArgs e)
        {
            // Answering No returns before any port activity, so the device is left untouched.
            if (MessageBox.Show(Localization.GetAndFormat("RemConfCommandClearMessage", GetClearedParts()), Localization.GetString("RemConfCommandClearTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }

            // Runs off the UI thread because Sequence blocks on port waits. The message boxes
            // raised inside it are posted back to the UI thread.
            Task.Factory.StartNew(() =>
            {
                // Reset before the run so that a success left over from an earlier clear cannot
                // trigger the message.
                _memoryCleared = false;
                Sequence(ClearMemory, SequenceFinished);
                // The "cleared" message shows only when every clear command succeeded.
                if (_memoryCleared)
                {
                    NotifyMemoryCleared();
                }
            });
        }

        private bool _memoryCleared;

        /// <summary>
        /// Posted with BeginInvoke because it is called from the background task, and the worker
        /// does not wait for the box to close.
        /// </summary>
        private void NotifyMemoryCleared()
        {
            BeginInvoke((Action)(() =>
                MessageBox.Show(Localization.GetAndFormat("RemConfCommandClearedMessage", GetClearedParts()), Localization.GetString("RemConfCommandClearedTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information)));
        }

        /// <summary>
        /// Builds the comma-separated list of parts selected for clearing from the three
        /// general-settings flags. Example: with the alarm and record flags set, the result is the
        /// alarm text and the record text joined by ", ". With no flag set, the result is the
        /// localized "none" text.
        /// </summary>
        private string GetClearedParts()
        {
            var parts = new List<string>();
            if (CurrentData.Settings.General.DoClearAlarmList)
            {
                parts.Add(Localization.GetString("RemConfCommandClearAlarms"));
            }
            if (CurrentData.Settings.General.DoClearEventList)
            {
                parts.Add(Localization.GetString("RemConfCommandClearEvents"));
            }
            if (CurrentData.Settings.General.DoClearRecordList)
            {
                parts.Add(Localization.GetString("RemConfCommandClearRecords"));
            }

            if (parts.Count > 0)
            {
                return string.Join(", ", parts.ToArray());
            }
            else
            {
                return Localization.GetString("RemConfCommandClearNone");
            }
        }

        private void cmbRecorder_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowSelectedRecorder();
		}

		/// <summary>
		/// Shows only the recorder view whose type matches the selected combo entry. Layout is
		/// suspended so the views do not relayout one at a time.
		/// </summary>
		private void ShowSelectedRecorder()
		{
			RecorderType currType = RecorderTypeFromIndex(cmbRecorder.SelectedIndex);
			this.SuspendLayout();
			foreach (var recorderControl in _recorders)
			{
				recorderControl.Visible = (recorderControl.RecorderType == currType);
			}
			this.ResumeLayout();
		}

		/// <summary>
		/// On load the controls get their idle enabled state, and the port is then created for
		/// later sequences.
		/// </summary>
		private void RemoteConfigurationForm_Load(object sender, EventArgs e)
		{
			Busy(false);
			CreatePort();
		}

		/// <summary>
		/// Starts false, so the first toggle shows the box and widens the form.
		/// </summary>
		private bool _debugBoxVisible;
		private bool DebugBoxVisible
		{
			get
			{
				return _debugBoxVisible;
			}
			set
			{
				// An equal value does nothing, so resizing and recentering happen only on a real
				// change.
				if (_debugBoxVisible != value)
				{
					_debugBoxVisible = value;
					debugTextBox.Visible = value;
					// Form widths with and without the debug box. Russian and Spanish get wider
					// layouts; the height stays 716.
					Size sizeWithDebugBox = new Size(1015, 716);
					Size sizeWithoutDebugBox = new Size(598, 716);
					// Any language other than Russian or Spanish keeps the default sizes above.
					switch (System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToLowerInvariant())
					{
						case "ru":
							sizeWithDebugBox = new Size(1143, 716);
							sizeWithoutDebugBox = new Size(731, 716);
							break;
						case "es":
							sizeWithDebugBox = new Size(1053, 716);
							sizeWithoutDebugBox = new Size(624, 716);
							break;
					}

					Size = _debugBoxVisible ? sizeWithDebugBox : sizeWithoutDebugBox;
					// The form is recentered after each resize so the wider layout stays on
					// screen.
					CenterToScreen();
				}
			}
		}

		/// <summary>
		/// Set by the parser callbacks on another thread and polled by DetectMostCompatibleModel.
		/// It is volatile so the polling loop sees the write.
		/// </summary>
		private volatile bool _done;
		/// <summary>
		/// Parser for the current detection run. It is replaced on each call, because every run
		/// ends by disposing it.
		/// </summary>
		private Elsalix.PowerView.Instrument.Instruments.ModelParser _compatibleParser;
		/// <summary>
		/// Result fields that the callbacks write before they set _done.
		/// </summary>
		private ParsingErrorEventArgs _nativeInstrumentParsingError;
		private IInstrumentProperties _nativeInstrument;

		/// <summary>
		/// Detects the model, rejects models that do not support remote configuration, and then
		/// sends the instrument version query. It returns true only when the version reply was
		/// valid. On success it also sets the predicted instrument time and reloads the recorder
		/// list.
		/// </summary>
		private bool DetectModel()
		{
			// The SimplePort wrapper is disposed when detection ends, whether it succeeded or not.
			using (SimplePort sp = new SimplePort(Port))
			{
				IInstrumentProperties detected = DetectMostCompatibleModel();
				if (detected == null)
				{
					return false;
				}

				if (!detected.SupportsRemoteConfiguration)
				{
					// DetectModel runs on the worker thread inside Sequence, so the message is
					// posted to the UI thread whenever invoke is required.
					Action showMessage = () => MessageBox.Show(this, Localization.GetString("RemoteConfDeviceNotSupportedMessage"), Localization.GetString("RemoteConfDeviceNotSupportedTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					if (InvokeRequired)
					{
						BeginInvoke(showMessage);
					}
					else
					{
						showMessage();
					}

					return false;
				}

				// Leftover bytes from the detection parser are dropped so they are not parsed as
				// the version reply.
				sp.ClearBuffer();
				var detectCommand = ProtocolPackageFactory.GetInstrumentVersionProtocol(CurrentData);
				bool detectResult = SendAndGetResponse(sp, detectCommand);

				if (detectResult)
				{
					// The wait just measured covers a send and a reply, so half of it (ms / 2000
					// gives seconds) plus one is added to the time the instrument reported.
					// Example: a 3000 ms wait gives 3000 / 2000 + 1 = 2 seconds.
					uint detectTime = (uint)(sp.LastWaitingTimeMs / 2000 + 1);
					// Replaces the stored clock offset, which also refreshes the displayed time
					// through UpdateInstTime.
					RunningInstrumentTime = UnixTime.ConvertToDateTime(CurrentData.Settings.InstrumentInfo.LastInstTimeUnix + detectTime);
					// Runs after the version reply so the supported list matches the firmware
					// version now in the instrument info.
					LoadSupportedRecorderTypes();
				}

				// A false result leaves the instrument time and the recorder list as they were.
				return detectResult;
			}
		}

		/// <summary>
		/// Starts event-driven detection on Port and blocks the caller until a callback reports a
		/// model or an error. It returns the detected properties, or null on timeout, cancel, close
		/// or a parser error.
		/// </summary>
		private IInstrumentProperties DetectMostCompatibleModel()
		{
			// Results from an earlier run are cleared so they cannot be returned for this one.
			_done = false;
			_nativeInstrumentParsingError = null;
			_nativeInstrument = null;

			// A new parser is made for every detection, because each run disposes its parser when
			// it ends.
			_compatibleParser = new Elsalix.PowerView.Instrument.Instruments.ModelParser(Port);
			// Handlers are attached before detection starts, so an early reply cannot be missed.
			AttachModelParser(_compatibleParser);
			_compatibleParser.StartInstrumentDetection();

			// Waits at most twice the port watchdog time for one of the parser callbacks to set
			// _done. On timeout or cancel it detaches and disposes the parser and returns null.
			SpinWait.SpinUntil(() => _done || Closing || CancelRequest, Port.WatchdogTimeMs * 2);

			if (!_done)
			{
				DetachAndDisposeModelParser(_compatibleParser);
				return null;
			}

			// _done is reset here so a late callback from this detection is not mistaken for the
			// next one.
			_done = false;
			// A parser error becomes a localized message with the parser's last state, and it is
			// shown to the user. The model is then treated as not found.
			if (_nativeInstrumentParsingError != null)
			{
				ParsingErrorEventArgs e = _nativeInstrumentParsingError;
				string title = Localization.GetString("DownloadParserFailed");
				LocalizedErrorInfo errInfo = Localization.GetParserErrorInfo(EnumHelper<ParsingErrorEventArgs.ErrorType>.ToString(e.ActualErrorType), e.AdditionalInfo, "");
				string message = errInfo.Description + Environment.NewLine + errInfo.TroubleshootingMsg + Environment.NewLine +
					errInfo.AdditionalInfo + " (Last state: " + e.ActualParserState + ")";
				ShowMessage(title, message);
				return null;
			}

			return _nativeInstrument;
		}

		/// <summary>
		/// Both events go to handlers that store the result, release the parser and set _done.
		/// </summary>
		private void AttachModelParser(Elsalix.PowerView.Instrument.Instruments.IModelParser parser)
		{
			parser.ModelDetected += compatibleParser_ModelDetected;
			parser.ParsingError += compatibleParser_ParsingError;
		}

		/// <summary>
		/// Called from both callbacks and from the timeout path, so the parser is detached and
		/// disposed on every path that ends detection.
		/// </summary>
		private void DetachAndDisposeModelParser(Elsalix.PowerView.Instrument.Instruments.IModelParser parser)
		{
			parser.ModelDetected -= compatibleParser_ModelDetected;
			parser.ParsingError -= compatibleParser_ParsingError;
			parser.Dispose();
		}

		private void compatibleParser_ParsingError(object sender, ParsingErrorEventArgs e)
		{
			// The error is stored before _done is set, because the waiting thread reads it right
			// after seeing _done.
			_nativeInstrumentParsingError = e;
			DetachAndDisposeModelParser(sender as Elsalix.PowerView.Instrument.Instruments.ModelParser);
			// Port buffers are cleared so detection bytes do not reach the next command.
			Port.ClearBuffersSafe();
			_done = true;
		}

		private void compatibleParser_ModelDetected(object sender, Elsalix.PowerView.Instrument.InstrumentDetectedEventArgs e)
		{
			// The detected model is stored before _done is set, for the same reason as in the
			// error handler.
			_nativeInstrument = e.InstrumentModel;
			DetachAndDisposeModelParser(sender as Elsalix.PowerView.Instrument.Instruments.ModelParser);
			Port.ClearBuffersSafe();
			_done = true;
		}

		private TimeSpan _timeMismatch;
		/// <summary>
		/// Offset of the instrument clock from the PC clock, read under the same lock as the
		/// setter.
		/// </summary>
		protected TimeSpan TimeMismatch
		{
			get
			{
				lock (_instTimeLock)
				{
					return _timeMismatch;
				}
			}
		}

		protected DateTime RunningInstrumentTime
		{
			get
			{
				lock (_instTimeLock)
				{
					// The instrument clock is kept as an offset from the PC clock, so the
					// displayed time keeps running without polling the instrument. A PC clock
					// change moves it too.
					return DateTime.Now + _timeMismatch;
				}
			}
			// Stores the given time as a difference from the current PC time. Example: an
			// instrument time 90 seconds ahead of the PC gives a mismatch of +90 s, and every
			// later read adds 90 s to DateTime.Now.
			set
			{
				lock (_instTimeLock)
				{
					// The offset is stored under the lock, but UpdateInstTime usually posts to the
					// UI thread, and that later read takes the lock again.
					_timeMismatch = value - DateTime.Now;
					UpdateInstTime();
				}
			}
		}

		/// <summary>
		/// Copies the predicted time into the instrument info, which the binding shows in
		/// lblRunningTime, and keeps a programmed start time ahead of it. Calls from other threads
		/// are posted to the UI thread.
		/// </summary>
		private void UpdateInstTime()
		{
			if (InvokeRequired)
			{
				BeginInvoke(UpdateInstTime);
				return;
			}

			CurrentData.Settings.InstrumentInfo.CurrentPredictedInstTime = this.RunningInstrumentTime;
			if (CurrentData.Recorders.General.StartTimeProgrammed)
			{
				// A programmed start time must stay at least 5 seconds ahead of the predicted
				// instrument time. Once it falls inside that margin it is pushed to 10 seconds
				// ahead, so it stays roughly 5 to 10 seconds ahead while the timer ticks.
				if (UnixTime.ConvertToDateTime(CurrentData.Recorders.General.StartTimeUnix) < CurrentData.Settings.InstrumentInfo.CurrentPredictedInstTime.AddSeconds(5))
				{
					// Example: with a predicted time of 12:00:00 and a start time of 12:00:03, the
					// start is within 5 s, so it becomes 12:00:10.
					CurrentData.Recorders.General.StartTimeUnix = UnixTime.FromDateTime(CurrentData.Settings.InstrumentInfo.CurrentPredictedInstTime.AddSeconds(10)).Time;
				}
			}
		}

		/// <summary>
		/// Fires every second, once SwapCurrentDataInstance has started the timer.
		/// </summary>
		private void instTimeUpdate_Tick(object sender, EventArgs e)
		{
			UpdateInstTime();
		}

		/// <summary>
		/// Fills the recorder combo from the recorders supported for the current firmware. It posts
		/// itself to the UI thread when called from a worker, such as after detection.
		/// </summary>
		private void LoadSupportedRecorderTypes()
		{
			if (InvokeRequired)
			{
				BeginInvoke(LoadSupportedRecorderTypes);
				return;
			}

			// ToList reads the supported list once, so the count check and the entries come from
			// the same result.
			var supportedRecorders = GetSupportedRecorders().ToList();

			// The combo is rebuilt only when the count changes, which assumes the same count means
			// the same list. The handler is detached during the rebuild so clearing and refilling
			// does not switch the visible recorder view.
			if (supportedRecorders.Count != cmbRecorder.Items.Count)
			{
				cmbRecorder.SelectedIndexChanged -= cmbRecorder_SelectedIndexChanged;
				cmbRecorder.Items.Clear();
				// Each entry is the localized text for "Recorder" plus the type name, so combo
				// indexes follow the order of GetSupportedRecorders.
				cmbRecorder.Items.AddRange(supportedRecorders.ToStringArray(t => Localization.GetString("Recorder" + t.ToString())));
				cmbRecorder.SelectedIndexChanged += cmbRecorder_SelectedIndexChanged;

				// The selection is set after the handler is reattached, so ShowSelectedRecorder
				// runs for the restored recorder. A type missing from the list gives -1, which
				// clears the selection.
				if (cmbRecorder.Items.Count > 0)
				{
					cmbRecorder.SelectedIndex = IndexFromRecorderType(CurrentData.Recorders.CurrentRecorder);
				}
			}
		}
            
        /// <summary>
        /// Binds the recorder selection, the recorder status and the predicted instrument time to
        /// their controls. The combo maps between type and index with the two helpers below.
        /// Running maps to light green and the stop text, and Stopped maps to light gray and the
        /// start text.
        /// </summary>
        protected override IEnumerable<BindingDataSource> CreateBindings()
        {
            return new BindingDataSource[]
            {
                   BindingHelper.Bind(CurrentData.Recorders)
                         .To(cmbRecorder).Using(new ComboBindingInfo<RecorderType>("CurrentRecorder", IndexFromRecorderType, RecorderTypeFromIndex))
                         .To(lblRecStatus).Using(new TextBoxBindingInfo<RecorderStatus>("RecorderStatus", t => Localization.GetString("RecorderStatus" + t.ToString())))
                         .To(lblRecStatus).Using(new BindingInfo<RecorderStatus, Color>("RecorderStatus", "BackColor", BindingMap<RecorderStatus, Color>.From(RecorderStatus.Running, RecorderStatus.Stopped).To(Color.LightGreen, Color.LightGray)))
                         .To(btnStartRec).Using(new BindingInfo<RecorderStatus, string>("RecorderStatus", "Text", BindingMap<RecorderStatus, string>.From(RecorderStatus.Running, RecorderStatus.Stopped)
                                                                         .To(Localization.GetString("RemConfStopRecorder"), Localization.GetString("RemConfStartRecorder")))),
                   BindingHelper.Bind(CurrentData.Settings.InstrumentInfo)
                         .To(lblRunningTime).Using(new TextBoxBindingInfo<DateTime>("CurrentPredictedInstTime", Localization.GetLongDateTimeWithoutMs))
            };
        }

        private bool _notInSync;
        /// <summary>
        /// True when local data may differ from the device. Setting a new value refreshes the sync
        /// label, and setting the same value does nothing.
        /// </summary>
        public bool LostSyncWithDevice
        {
            get
            {
                return _notInSync;
            }
            set
            {
                if (_notInSync == value)
                {
                    return;
                }

                _notInSync = value;
                SetSyncStatus();
            }
        }

        #region Debugging

        private void RemoteData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Property changes to instrument info, the recorder selection or the general settings
            // object do not count as local edits. Every other change marks the form out of sync
            // and dirty.
            if (e.PropertyName.Contains("InstrumentInfo") ||
                e.PropertyName.Contains("CurrentRecorder") ||
                e.PropertyName == "Settings.General")
            {
                return;
            }

            LostSyncWithDevice = true;
            FormDirty = true;
        }

        /// <summary>
        /// Turning on a programmed start time runs UpdateInstTime at once. The start time is then
        /// moved ahead of the predicted instrument time without waiting for the next tick.
        /// </summary>
        void General_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "StartTimeProgrammed")
            {
                return;
            }

            if (CurrentData.Recorders.General.StartTimeProgrammed)
            {
                UpdateInstTime();
            }
        }

        /// <summary>
        /// A change to the firmware version can change the supported recorder list, so the combo is
        /// reloaded.
        /// </summary>
        private void InstInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Contains("FwVersion"))
            {
                LoadSupportedRecorderTypes();
            }
        }

        private RecorderType RecorderTypeFromIndex(int i)
        {
            // Throws if the index is out of range, including -1 when nothing is selected, because
            // the index is used straight into the supported list.
            RecorderType[] recorderTypes = GetSupportedRecorders().ToArray();
            return recorderTypes[i];
        }

        private int IndexFromRecorderType(RecorderType recType)
        {
            // Returns -1 when the type is not supported in the current firmware range.
            return GetSupportedRecorders().IndexOf(recType);
        }

        private IEnumerable<RecorderType> GetSupportedRecorders()
        {
            // Recorders are offered only for firmware 110 up to but not including 120. Any other
            // version gives an empty list, which empties the recorder combo.
            if (CurrentData.Settings.InstrumentInfo.FwVersion < 110 || CurrentData.Settings.InstrumentInfo.FwVersion >= 120)
            {
                return Enumerable.Empty<RecorderType>();
            }

            // Inside that range, the list comes from the protocol package built for the current
            // firmware version.
            return GetProtocolPackage().GetSupportedRecorders();
        }

        /// <summary>
        /// Paired with DetachHandlers. Both act on CurrentData, so SwapCurrentDataInstance detaches
        /// before it replaces the instance and attaches after.
        /// </summary>
        protected void AttachHandlers(RemoteData data)
        {
            CurrentData.Settings.InstrumentInfo.PropertyChanged += InstInfo_PropertyChanged;
            CurrentData.Recorders.General.PropertyChanged += General_PropertyChanged;
            CurrentData.PropertyChanged += RemoteData_PropertyChanged;
        }

        protected void DetachHandlers(RemoteData data)
        {
            CurrentData.Settings.InstrumentInfo.PropertyChanged -= InstInfo_PropertyChanged;
            CurrentData.Recorders.General.PropertyChanged -= General_PropertyChanged;
            CurrentData.PropertyChanged -= RemoteData_PropertyChanged;
        }

        /// <summary>
        /// Writes the protocol package's debug state into the debug box, but only after an
        /// instrument has been detected.
        /// </summary>
        private void data_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!InstrumentDetected)
            {
                return;
            }

            UpdateTextBox(RemoteStateHelper.GetDebugState(GetProtocolPackage()));
        }

        /// <summary>
        /// Replaces the whole debug text, while AppendTextBox adds a line.
        /// </summary>
        private void UpdateTextBox(string txt)
        {
            if (InvokeRequired)
            {
                BeginInvoke(UpdateTextBox, txt);
                return;
            }

            debugTextBox.Text = txt;
        }

        /// <summary>
        /// Every appended line is also written to the log, so the command traffic is logged even
        /// while the debug box is hidden.
        /// </summary>
        protected override void AppendTextBox(string txt)
        {
            if (InvokeRequired)
            {
                BeginInvoke(AppendTextBox, txt);
                return;
            }

            Log.WriteLine(this, "Debug txt box: ", txt);
            debugTextBox.AppendText(txt + Environment.NewLine);
        }

        #endregion

        #region Working With The Instrument

        /// <summary>
        /// Cache for GetProtocolPackage, together with the firmware version it was built for.
        /// </summary>
        private IProtocolPackage _currentPackage;
        private int _currentFwVersion = 0;

        private IProtocolPackage GetProtocolPackage()
        {
            var data = this.CurrentData;
            if (data == null)
            {
                throw new ArgumentNullException();
            }

            // A cached package is reused until the firmware version changes, because the command
            // set depends on the version.
            if ((_currentPackage == null) || (_currentFwVersion != data.Settings.InstrumentInfo.FwVersion))
            {
                // Example: when the firmware version goes from 110 to 115, the next call builds a
                // new package for 115 and caches it.
                _currentPackage = ProtocolPackageFactory.CreateFor(data);
                _currentFwVersion = data.Settings.InstrumentInfo.FwVersion;
            }

            return _currentPackage;
        }

        /// <summary>
        /// Sends the protocols one at a time through the same port wrapper and returns true only
        /// when every reply was valid. CommError is reset at the start and set on the first
        /// failure. SequenceFinished later reads it to decide the sync state.
        /// </summary>
        private bool HandleAllProtocols(SimplePort sp, IProtocolPackage package, IEnumerable<IRemoteProtocol> protocols)
        {
            Log.WriteLine(this, "Handling protocols");
            this.CommError = false;

            // Copied to a list so the count is known for the progress bar and the source is
            // enumerated only once.
            List<IRemoteProtocol> processableProtocols = new List<IRemoteProtocol>(protocols);
            // An empty list counts as success without calling UpdateViews.
            if (processableProtocols.Count == 0)
            {
                return true;
            }

            int i = 0;
            foreach (var protocol in processableProtocols)
            {
                bool received = SendAndGetResponse(sp, protocol);
                if (!received)
                {
                    // Stops at the first command with no valid reply. The views are then left
                    // unrefreshed, and the form is marked out of sync with the device.
                    CommError = true;
                    this.LostSyncWithDevice = true;
                    break;
                }

                i++;
                // Example: after the 3rd of 12 commands, the bar shows 25 percent.
                UpdateProgress(i, processableProtocols.Count);
            }

            // Views are refreshed only after every command succeeded, so a partial exchange never
            // shows half-updated data.
            if (!CommError)
            {
                // The views are given the package's data object rather than CurrentData.
                UpdateViews(package.RemoteData);
            }

            return !CommError;
        }

        protected override void SwapCurrentDataInstance(RemoteData newInstance)
        {
            if (InvokeRequired)
            {
                BeginInvoke(SwapCurrentDataInstance, newInstance);
                return;
            }

            // Runs on the UI thread under the data lock. The old handlers and bindings are removed
            // before the swap so events from the old instance no longer reach the form. The
            // recorder list is reloaded before the new bindings are added, because the combo
            // binding maps through the supported recorder list.
            lock (_remoteDataLock)
            {
                if (CurrentData != null)
                {
                    DetachHandlers(this.CurrentData);
                }

                RemoveExistingBindings();
                SwapCurrentDataDirectly(newInstance);
                LoadSupportedRecorderTypes();
                AddNewBindings();
                AttachHandlers(this.CurrentData);
                
                if (cmbRecorder.Items.Count > 0)
                {
                    // After the swap the first recorder is selected, which replaces the selection
                    // that LoadSupportedRecorderTypes restored.
                    cmbRecorder.SelectedIndex = 0;
                }

                // The views get the new data at once, before any exchange with the device.
                UpdateViews(CurrentData);
                this.instTimeUpdate.Start();

                // While a sequence is running the controls stay locked, and Sequence unlocks them
                // when it finishes.
                if (!this.Working)
                {
                    Busy(false);
                }

                this.FormDirty = false;
                // A newly loaded or new data set is always treated as not yet written to the
                // device.
                this.LostSyncWithDevice = true;
            }
        }

        /// <summary>
        /// Hands the data to the setup view and to every recorder view on the UI thread.
        /// </summary>
        private void UpdateViews(RemoteData remoteData)
        {
            if (InvokeRequired)
            {
                BeginInvoke(UpdateViews, remoteData);
                return;
            }

            this.remoteSetupView.RemoteData = remoteData;
            foreach (RemoteRecorderView recorderControl in _recorders)
            {
                recorderControl.RemoteData = remoteData;
            }
        }

        private void UpdateProgress(int current, int total)
        {
            // Values are clamped to total. The first call switches the bar from marquee to
            // continuous mode.
            if (current > 0)
            {
                if (current > total)
                {
                    current = total;
                }

                // BeginInvoke is used rather than Invoke, so the worker thread does not wait for
                // the UI to repaint.
                BeginInvoke((Action)(() =>
                    {
                        if (progressBar.Style != ProgressBarStyle.Continuous)
                        {
                            progressBar.Value = 0;
                            progressBar.Style = ProgressBarStyle.Continuous;
                        }

                        // Example: 7 of 20 gives (100.0 * 7) / 20 = 35.
                        progressBar.Value = (int)((100.0 * current) / total);
                    }));
            }
        }

        /// <summary>
        /// Sends one protocol command and waits for a parseable reply, resending while the
        /// instrument reports busy. It returns true once the reply has been handed to the protocol.
        /// It returns false on timeout, busy after all retries, cancel, close, an error reply or an
        /// exception, and each of these except cancel and close shows a message.
        /// </summary>
        private bool SendAndGetResponse(SimplePort sp, IRemoteProtocol protocol)
        {
            // A busy reply leads to at most 20 more sends, each after a 500 ms pause.
            const int BusyIndicationMaxRetries = 20;

            try
            {
                AppendTextBox(Localization.GetString("RemConfCommandSending") + " " + Localization.GetProtocolName(protocol.Name));
                var command = protocol.GetCommand();

                bool receivedValidDataOrError = false;
                bool closing = false;
                bool instrumentBusy = false;
                int retries = BusyIndicationMaxRetries;

                do
                {
                    if (instrumentBusy)
                    {
                        retries--;
                        Thread.Sleep(500);
                    }
                                        
                    // The command is rebuilt on every pass. The logged text comes from the first
                    // GetCommand call, so the two can differ if the protocol builds a new command
                    // each time.
                    sp.Send(protocol.GetCommand());
                    AppendTextBox("--> " + command);

                    // The timeout setting is in seconds and is converted to milliseconds. It
                    // applies to each pass, not to the whole exchange.
                    int timeout = SettingsHelper<ViewOptions>.Current.Connection.RemoteConfigCommandTimeout * 1000;
                    sp.WaitUntil(() =>
                    {
                        // Each poll parses the peeked buffer without consuming it. A complete
                        // reply or an error ends the wait, and so do busy, cancel and close.
                        receivedValidDataOrError = ReceivedOrError(sp, protocol);
                        instrumentBusy = IsInstrumentBusy(sp, protocol);
                        closing = Closing || CancelRequest;
                        return receivedValidDataOrError || closing || instrumentBusy;
                    }, timeout);

                    // Cancel or form close during a wait disposes the port wrapper and closes the
                    // port, so later steps in the sequence fail instead of writing to a port that
                    // is being torn down.
                    if (closing)
                    {
                        sp.Dispose();
                        Port.Close();

                        return false;
                    }

                    // A busy reply is dropped so the next pass parses only the fresh reply.
                    if (instrumentBusy)
                    {
                        sp.ClearBuffer();
                    }
                }
                while (receivedValidDataOrError && instrumentBusy && retries > 0 && !closing);

                // The buffer is peeked, not consumed, so the checks below still see the reply.
                AppendTextBox("<-- " + sp.PeekString()); 

                // A reply that still says "busy" after the retries run out counts as a timeout,
                // just as no reply does.
                if (!receivedValidDataOrError || instrumentBusy)
                {
                    Log.WriteLine(this, "response not received");
                    Log.FlushArray(this, sp.Peek(), "Received: ");
                    ShowMessage(Localization.GetString("RemConfCommandTimeoutTitle"), Localization.GetAndFormat("RemConfCommandTimeoutMessage", Localization.GetProtocolName(protocol.Name), sp.PeekString()));
                    sp.ClearBuffer();
                    return false;
                }

                // Error replies are checked on the peeked text before GetResponse consumes the
                // buffer. This lets the buffer be cleared without handing an error to the
                // protocol.
                if (CheckIfResponseError(protocol, protocol.GetCommand(), sp.PeekString()))
                {
                    sp.ClearBuffer();
                    return false;
                }

                // GetResponse takes the reply out of the buffer before it is handed to the
                // protocol.
                string response = sp.GetResponse();
                protocol.SetResponse(response);

                // An empty line separates this exchange from the next in the debug box.
                AppendTextBox("");
                return true;
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                ShowMessage(Localization.GetString("RemConfParserException"), ex.Message);
                return false;
            }
        }

        /// <summary>
        /// True when the protocol parser reads the buffered text as a busy reply.
        /// </summary>
        private bool IsInstrumentBusy(SimplePort sp, IRemoteProtocol protocol)
        {
            string txt = sp.PeekString();
            var result = protocol.GetParserResult(txt);
            return result.Type == ResultType.InstrumentBusy;
        }

        /// <summary>
        /// True as soon as the parser sees anything other than an incomplete reply, which includes
        /// error and busy replies.
        /// </summary>
        private bool ReceivedOrError(SimplePort sp, IRemoteProtocol protocol)
        {
            string received = sp.PeekString();
            var cxRes = protocol.GetParserResult(received);
            return cxRes.Type != ResultType.NotEnoughData;
        }

        /// <summary>
        /// Runs on the worker thread as the main action of a clear sequence. The result is left in
        /// _memoryCleared for the task that started it.
        /// </summary>
        private void ClearMemory()
        {
            using (SimplePort sp = new SimplePort(Port))
            {
                var package = this.GetProtocolPackage();

                IEnumerable<IRemoteProtocol> protocols = EnumerableHelper.Empty<IRemoteProtocol>();
                // When the form is out of sync with the device, the local settings are written
                // first so the clear follows the current clear flags.
                if (this.LostSyncWithDevice)
                {
                    protocols = EnumerableHelper.Chain(package.GetUpdateProtocols(), package.GetClearMemoryProtocols());
                }
                else
                {
                    protocols = package.GetClearMemoryProtocols();
                }
                // The flag becomes true only when every command in the chain got a valid reply.
                _memoryCleared = HandleAllProtocols(sp, package, protocols);
            }
        }

        /// <summary>
        /// Reads every setting from the device. Failures show up only through CommError and the
        /// sync flag.
        /// </summary>
        private void DownloadSetup()
        {
            using (SimplePort sp = new SimplePort(Port))
            {
                var package = this.GetProtocolPackage();
                HandleAllProtocols(sp, package, package.GetQueryProtocols());
            }
        }

        /// <summary>
        /// Writes the local settings to the device using the update protocols.
        /// </summary>
        private void UploadSetup()
        {
            using (SimplePort sp = new SimplePort(Port))
            {
                var package = this.GetProtocolPackage();
                HandleAllProtocols(sp, package, package.GetUpdateProtocols());
            }
        }

        private void StartRecorder()
        {
            using (SimplePort sp = new SimplePort(Port))
            {
                var package = this.GetProtocolPackage();

                IEnumerable<IRemoteProtocol> protocols = EnumerableHelper.Empty<IRemoteProtocol>();
                // When out of sync, the settings are written before starting. The status query
                // runs last so the button and label show the real recorder state.
                if (this.LostSyncWithDevice)
                {
                    protocols = EnumerableHelper.Chain(package.GetUpdateProtocols(), package.GetStartProtocols(), package.GetRecorderStatusProtocols());
                }
                else
                {
                    protocols = EnumerableHelper.Chain(package.GetStartProtocols(), package.GetRecorderStatusProtocols());
                }
                HandleAllProtocols(sp, package, protocols);
            }
        }

        /// <summary>
        /// Runs three steps on one port wrapper: stop, wait for the stopped status, then read the
        /// settings again.
        /// </summary>
        private void StopRecorder()
        {
            using (SimplePort sp = new SimplePort(Port))
            {
                var package = this.GetProtocolPackage();
                HandleAllProtocols(sp, package, package.GetStopProtocols());
                // Stopping is confirmed by polling, and the setup is then re-read, which a running
                // recorder may have changed.
                QueryStatusUntilRecorderStopped(sp, package);
                // The settings are read again however the status poll ended.
                HandleAllProtocols(sp, package, package.GetQueryProtocols());
            }
        }

        /// <summary>
        /// Sends the trigger commands. Then, if the recorder is still not stopped, it decides from
        /// the recorder type and trigger mode whether to wait for it to stop.
        /// </summary>
        private void FireTrigger()
        {
            using (SimplePort sp = new SimplePort(Port))
            {
                var package = this.GetProtocolPackage();
                HandleAllProtocols(sp, package, package.GetTriggerProtocols());

                // Only the general recorder, or another recorder with trigger mode 0, is treated
                // as non-manual; in both cases the code does not wait for the recorder to stop.
                // Recorder types not listed count as manual.
                if (CurrentData.Recorders.RecorderStatus != RecorderStatus.Stopped)
                {
                    bool isManual = true;
                    switch (CurrentData.Recorders.CurrentRecorder)
                    {
                        case RecorderType.General:
                            isManual = false;
                            break;
                        case RecorderType.Inrush:
                            // A trigger mode of 0 sets isManual to true, so the code waits for
                            // that recorder to stop. Any other mode skips the wait, as the general
                            // recorder always does.
                            isManual = CurrentData.Recorders.Inrush.TriggerMode == 0;
                            break;
                        case RecorderType.Waveform:
                            isManual = CurrentData.Recorders.Waveform.TriggerMode == 0;
                            break;
                        case RecorderType.Transient:
                            isManual = CurrentData.Recorders.Transient.TriggerMode == 0;
                            break;
                    }

                    if (isManual)
                    {
                        QueryStatusUntilRecorderStopped(sp, package);
                    }
                }
            }
        }

        private void QueryStatusUntilRecorderStopped(SimplePort sp, IProtocolPackage package)
        {
            // Polls the recorder status every 500 ms until it reports Stopped, or on cancel or
            // close. The wait is bounded by the same command timeout setting as a single reply.
            SpinWait.SpinUntil(() =>
                {
                    // Each poll is a full HandleAllProtocols run, so the views are refreshed after
                    // each successful status reply.
                    HandleAllProtocols(sp, package, package.GetRecorderStatusProtocols());
                    bool shouldStop = CurrentData.Recorders.RecorderStatus == RecorderStatus.Stopped || Closing || CancelRequest;
                    if (!shouldStop)
                    {
                        Thread.Sleep(500);
                    }
                    return shouldStop;
                }, SettingsHelper<ViewOptions>.Current.Connection.RemoteConfigCommandTimeout * 1000);
        }
            
        #endregion

        #region Interactive Actions

        /// <summary>
        /// Shows an error message and returns true when the parser marks the reply as an error. The
        /// error code and the parser's optional message go into the localized text. Example: the
        /// message "range" adds the suffix " (range)", and an empty message adds no suffix.
        /// </summary>
        private bool CheckIfResponseError(IRemoteProtocol protocol, string sent, string received)
        {
            IParserResult response = protocol.GetParserResult(received);
            if (response.IsError)
            {
                string msg2 = "";
                if (!string.IsNullOrEmpty(response.Message))
                {
                    msg2 = " (" + response.Message + ")";
                }
                string msg = Localization.ErrorFollowing + string.Format(Localization.GetString("RemConfCommandErrorMessage"), Localization.GetProtocolName(protocol.Name), response.Code, msg2);
                ShowMessage(Localization.GetString("RemConfCommandErrorTitle"), msg);
                return true;
            }

            return false;
        }
        
        private void NotifyMustReadSettingsFirst()
        {
            ShowError(Localization.GetString("RemConfMustReadSettingsFirst"));
        }
        /// <summary>
        /// Start and stop need data already read or loaded. Otherwise the user is told to read the
        /// settings first.
        /// </summary>
        private void btnStartRec_Click(object sender, EventArgs e)
        {
            if (this.remoteSetupView.RemoteData == null)
            {
                NotifyMustReadSettingsFirst();
                return;
            }

            // The button toggles: a running recorder is stopped, and any other status starts the
            // recorder.
            if (CurrentData.Recorders.RecorderStatus == RecorderStatus.Running)
            {
                Task.Factory.StartNew(() => Sequence(StopRecorder, SequenceFinished));
            }
            else
            {
                Task.Factory.StartNew(() => Sequence(StartRecorder, SequenceFinished));
            }
        }

        private void btnTrigger_Click(object sender, EventArgs e)
        {
            if (this.remoteSetupView.RemoteData == null)
            {
                NotifyMustReadSettingsFirst();
                return;
            }

            Task.Factory.StartNew(() => Sequence(FireTrigger, SequenceFinished));
        }

        /// <summary>
        /// Reading has no data check, since it is how data first arrives from the device.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            Task.Factory.StartNew(() => Sequence(DownloadSetup, SequenceFinished));
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            if (this.remoteSetupView.RemoteData == null)
            {
                NotifyMustReadSettingsFirst();
                return;
            }

            Task.Factory.StartNew(() => Sequence(UploadSetup, SequenceFinished));
        }

        /// <summary>
        /// Only sets the flag. Running waits check CancelRequest and end early, and
        /// SequenceFinished clears it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            CancelRequest = true;
        }

        /// <summary>
        /// Runs one device action on a worker thread. It marks the form working, locks the
        /// controls, opens the port, detects the model, and runs mainAction only if detection
        /// succeeded.
        /// </summary>
        private void Sequence(Action mainAction, Action whenDone)
        {
            Working = true;
            try
            {
                UpdateTextBox("");
                Busy(true);

                if (!OpenPort())
                {
                    return;
                }

                // Every action starts from a fresh detection, which also refreshes the instrument
                // time and the recorder list.
                if (DetectModel())
                {
                    mainAction();
                }
                // ClosePort is skipped when an exception is thrown; the catch only logs it to the
                // debug box.
                ClosePort();
            }
            catch (Exception ex)
            {
                // The exception text and stack trace go to the debug box only, and no message box
                // is shown.
                AppendTextBox(Localization.ErrorFollowing + ex.Message + "\r\n" + ex.StackTrace);
            }
            finally
            {
                Busy(false);
            }
            
            // Working is cleared and whenDone is called only when no exception escaped, so both
            // are skipped if Busy or the catch throws.
            Working = false;
            whenDone();
        }

        private void SequenceFinished()
        {
            // The form is treated as in sync only when the last sequence finished without cancel
            // or a communication error.
            LostSyncWithDevice = this.CancelRequest || this.CommError;
            // Both flags are cleared so the next sequence starts from a clean state.
            this.CancelRequest = false;
            this.CommError = false;
        }

        private void Busy(bool isWindowBusy)
        {
            if (InvokeRequired)
            {
                BeginInvoke(Busy, isWindowBusy);
                return;
            }

            // Device-dependent controls need a detected instrument, meaning firmware above 100.
            // While a recorder is running, the settings editors are locked so they cannot be
            // changed mid-recording.
            bool enable = !isWindowBusy && InstrumentDetected;
            // transientRecorder is true whenever the recorder status is anything other than
            // Running.
            var transientRecorder = CurrentData.Recorders.RecorderStatus != RecorderStatus.Running;

            this.progressBar.Visible = isWindowBusy;
            if (isWindowBusy)
            {
                progressBar.Value = 0;
                progressBar.Style = ProgressBarStyle.Marquee;
            }
            this.btnCancel.Enabled = isWindowBusy;

            // Read stays available whenever no sequence is running, even before any detection.
            this.btnRead.Enabled = !isWindowBusy;
            this.btnWrite.Enabled = enable && transientRecorder;
            // Trigger and start/stop stay usable during a recording, so a running recorder can
            // still be triggered or stopped.
            this.btnTrigger.Enabled = enable;
            this.btnStartRec.Enabled = enable;

            this.remoteSetupView.Enabled = enable && transientRecorder;
            foreach (RemoteRecorderView recorderControl in _recorders)
            {
                // A recorder view is editable only if the instrument info reports that recorder as
                // enabled.
                recorderControl.Enabled = enable && transientRecorder && CurrentData.Settings.InstrumentInfo.IsRecorderEnabled(recorderControl.RecorderType);
            }

            // The file menu is locked while busy or recording, so no other data set can be loaded
            // or created in the middle of a recording.
            this.menuStrip1.Enabled = !isWindowBusy && transientRecorder;

            this.cmbRecorder.Enabled = enable && transientRecorder;
            this.labelRecorder.Enabled = enable && transientRecorder;
            // The status label appears as soon as an instrument is detected, even while busy.
            this.lblRecStatus.Visible = InstrumentDetected;
        }

        private bool InstrumentDetected
        {
            get
            {
                // Firmware version above 100 is taken to mean detection has filled the instrument
                // info.
                return CurrentData.Settings.InstrumentInfo.FwVersion > 100;
            }
        }

        private void btnToggleDebug_Click(object sender, EventArgs e)
        {
            DebugBoxVisible = !DebugBoxVisible;
        }

        /// <summary>
        /// Working takes priority over the sync flag, so the label reads as synchronizing during a
        /// sequence.
        /// </summary>
        private void SetSyncStatus()
        {
            if (InvokeRequired)
            {
                BeginInvoke(SetSyncStatus);
                return;
            }

            if (Working)
            {
                lblSyncStatus.Text = Localization.GetString("Synchronizing");
                lblSyncStatus.ForeColor = Color.DarkGray;
                return;
            }

            if (LostSyncWithDevice)
            {
                lblSyncStatus.Text = Localization.GetString("NotSynchronized");
                lblSyncStatus.ForeColor = Color.DarkRed;
                return;
            }

            lblSyncStatus.Text = Localization.GetString("Synchronized");
            lblSyncStatus.ForeColor = Color.DarkGreen;
        }

        /// <summary>
        /// The file menu handlers only forward to the file actions, which are not declared here.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Open();
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            New();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SaveAs();
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Closing is set first so waits on worker threads see it and stop before the port
                // is closed.
                Closing = true;
                try
                {
                    this.remoteSetupView.RemoteData = null;
                    Port.Close();
                }
                catch (Exception ex)
                {
                    // Errors while closing are logged and not rethrown, so the components and the
                    // base class are still disposed.
                    Log.WriteException(this, ex);
                }
                // This also disposes the instrument time timer, which was created inside the
                // components container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires their events. Apart from the one-second timer interval
        /// and the event hookups, layout and texts come from the form resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PQRemoteConfigForm));
            instTimeUpdate = new System.Windows.Forms.Timer(components);
            lblRunningTime = new Label();
            lblRecStatus = new Label();
            progressBar = new ProgressBar();
            debugTextBox = new TextBox();
            btnToggleDebug = new Button();
            btnCancel = new Button();
            btnWrite = new Button();
            btnTrigger = new Button();
            btnStartRec = new Button();
            btnRead = new Button();
            label2 = new Label();
            label1 = new Label();
            pictureBox1 = new PictureBox();
            tabsContainer = new TabControl();
            tabConfig = new TabPage();
            remoteSetupView = new RemoteSetupView();
            tabRecorder = new TabPage();
            inrushRecorderView = new InrushRecorderView();
            labelRecorder = new Label();
            cmbRecorder = new ComboBox();
            generalRecorderView = new GeneralRecorderView();
            transientRecorderView = new TransientRecorderView();
            waveformRecorderView = new WaveformRecorderView();
            lblSyncStatus = new Label();
            label4 = new Label();
            menuStrip1 = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            newToolStripMenuItem = new ToolStripMenuItem();
            openToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            saveToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            closeToolStripMenuItem = new ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            tabsContainer.SuspendLayout();
            tabConfig.SuspendLayout();
            tabRecorder.SuspendLayout();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // instTimeUpdate
            // 
            instTimeUpdate.Interval = 1000;
            instTimeUpdate.Tick += instTimeUpdate_Tick;
            // 
            // lblRunningTime
            // 
            resources.ApplyResources(lblRunningTime, "lblRunningTime");
            lblRunningTime.Name = "lblRunningTime";
            // 
            // lblRecStatus
            // 
            resources.ApplyResources(lblRecStatus, "lblRecStatus");
            lblRecStatus.BackColor = System.Drawing.Color.LightGray;
            lblRecStatus.BorderStyle = BorderStyle.FixedSingle;
            lblRecStatus.Name = "lblRecStatus";
            // 
            // progressBar
            // 
            resources.ApplyResources(progressBar, "progressBar");
            progressBar.Name = "progressBar";
            progressBar.Style = ProgressBarStyle.Marquee;
            // 
            // debugTextBox
            // 
            resources.ApplyResources(debugTextBox, "debugTextBox");
            debugTextBox.Name = "debugTextBox";
            // 
            // btnToggleDebug
            // 
            resources.ApplyResources(btnToggleDebug, "btnToggleDebug");
            btnToggleDebug.Name = "btnToggleDebug";
            btnToggleDebug.UseVisualStyleBackColor = true;
            btnToggleDebug.Click += btnToggleDebug_Click;
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnWrite
            // 
            resources.ApplyResources(btnWrite, "btnWrite");
            btnWrite.Name = "btnWrite";
            btnWrite.UseVisualStyleBackColor = true;
            btnWrite.Click += btnWrite_Click;
            // 
            // btnTrigger
            // 
            resources.ApplyResources(btnTrigger, "btnTrigger");
            btnTrigger.ForeColor = System.Drawing.SystemColors.ControlText;
            btnTrigger.Name = "btnTrigger";
            btnTrigger.UseVisualStyleBackColor = true;
            btnTrigger.Click += btnTrigger_Click;
            // 
            // btnStartRec
            // 
            resources.ApplyResources(btnStartRec, "btnStartRec");
            btnStartRec.ForeColor = System.Drawing.SystemColors.ControlText;
            btnStartRec.Name = "btnStartRec";
            btnStartRec.UseVisualStyleBackColor = true;
            btnStartRec.Click += btnStartRec_Click;
            // 
            // btnRead
            // 
            resources.ApplyResources(btnRead, "btnRead");
            btnRead.ForeColor = System.Drawing.SystemColors.ControlText;
            btnRead.Name = "btnRead";
            btnRead.UseVisualStyleBackColor = true;
            btnRead.Click += btnRead_Click;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.BackgroundImage = global::Elsalix.PowerView.Analyzer.Properties.Resources.Config;
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            // 
            // tabsContainer
            // 
            resources.ApplyResources(tabsContainer, "tabsContainer");
            tabsContainer.Controls.Add(tabConfig);
            tabsContainer.Controls.Add(tabRecorder);
            tabsContainer.Name = "tabsContainer";
            tabsContainer.SelectedIndex = 0;
            // 
            // tabConfig
            // 
            resources.ApplyResources(tabConfig, "tabConfig");
            tabConfig.Controls.Add(remoteSetupView);
            tabConfig.Name = "tabConfig";
            tabConfig.UseVisualStyleBackColor = true;
            // 
            // remoteSetupView
            // 
            resources.ApplyResources(remoteSetupView, "remoteSetupView");
            remoteSetupView.Name = "remoteSetupView";
            remoteSetupView.RemoteData = null;
            // 
            // tabRecorder
            // 
            resources.ApplyResources(tabRecorder, "tabRecorder");
            tabRecorder.Controls.Add(inrushRecorderView);
            tabRecorder.Controls.Add(labelRecorder);
            tabRecorder.Controls.Add(cmbRecorder);
            tabRecorder.Controls.Add(generalRecorderView);
            tabRecorder.Controls.Add(transientRecorderView);
            tabRecorder.Controls.Add(waveformRecorderView);
            tabRecorder.Name = "tabRecorder";
            tabRecorder.UseVisualStyleBackColor = true;
            // 
            // inrushRecorderView
            // 
            resources.ApplyResources(inrushRecorderView, "inrushRecorderView");
            inrushRecorderView.Name = "inrushRecorderView";
            inrushRecorderView.RemoteData = null;
            // 
            // labelRecorder
            // 
            resources.ApplyResources(labelRecorder, "labelRecorder");
            labelRecorder.Name = "labelRecorder";
            // 
            // cmbRecorder
            // 
            resources.ApplyResources(cmbRecorder, "cmbRecorder");
            cmbRecorder.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRecorder.FormattingEnabled = true;
            cmbRecorder.Name = "cmbRecorder";
            // 
            // generalRecorderView
            // 
            resources.ApplyResources(generalRecorderView, "generalRecorderView");
            generalRecorderView.Name = "generalRecorderView";
            generalRecorderView.RemoteData = null;
            // 
            // transientRecorderView
            // 
            resources.ApplyResources(transientRecorderView, "transientRecorderView");
            transientRecorderView.Name = "transientRecorderView";
            transientRecorderView.RemoteData = null;
            // 
            // waveformRecorderView
            // 
            resources.ApplyResources(waveformRecorderView, "waveformRecorderView");
            waveformRecorderView.Name = "waveformRecorderView";
            waveformRecorderView.RemoteData = null;
            // 
            // lblSyncStatus
            // 
            resources.ApplyResources(lblSyncStatus, "lblSyncStatus");
            lblSyncStatus.Name = "lblSyncStatus";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // menuStrip1
            // 
            resources.ApplyResources(menuStrip1, "menuStrip1");
            menuStrip1.Items.AddRange(new ToolStripItem[] {
            fileToolStripMenuItem});
            menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            resources.ApplyResources(fileToolStripMenuItem, "fileToolStripMenuItem");
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            newToolStripMenuItem,
            openToolStripMenuItem,
            toolStripSeparator2,
            saveToolStripMenuItem,
            toolStripMenuItem1,
            toolStripSeparator1,
            closeToolStripMenuItem});
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            // 
            // newToolStripMenuItem
            // 
            resources.ApplyResources(newToolStripMenuItem, "newToolStripMenuItem");
            newToolStripMenuItem.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.NewDocumentHS;
            newToolStripMenuItem.Name = "newToolStripMenuItem";
            newToolStripMenuItem.Click += newToolStripMenuItem_Click;
            // 
            // openToolStripMenuItem
            // 
            resources.ApplyResources(openToolStripMenuItem, "openToolStripMenuItem");
            openToolStripMenuItem.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.openHS;
            openToolStripMenuItem.Name = "openToolStripMenuItem";
            openToolStripMenuItem.Click += openToolStripMenuItem_Click;
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // saveToolStripMenuItem
            // 
            resources.ApplyResources(saveToolStripMenuItem, "saveToolStripMenuItem");
            saveToolStripMenuItem.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.saveHS;
            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.Click += saveToolStripMenuItem_Click;
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(toolStripMenuItem1, "toolStripMenuItem1");
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Click += toolStripMenuItem1_Click;
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // closeToolStripMenuItem
            // 
            resources.ApplyResources(closeToolStripMenuItem, "closeToolStripMenuItem");
            closeToolStripMenuItem.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.DeleteHS;
            closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            closeToolStripMenuItem.Click += closeToolStripMenuItem_Click;
            // 
            // PQRemoteConfigForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            Controls.Add(lblRunningTime);
            Controls.Add(lblRecStatus);
            Controls.Add(progressBar);
            Controls.Add(debugTextBox);
            Controls.Add(btnToggleDebug);
            Controls.Add(btnCancel);
            Controls.Add(btnWrite);
            Controls.Add(btnTrigger);
            Controls.Add(btnStartRec);
            Controls.Add(btnRead);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(pictureBox1);
            Controls.Add(tabsContainer);
            Controls.Add(lblSyncStatus);
            Controls.Add(label4);
            Controls.Add(menuStrip1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MainMenuStrip = menuStrip1;
            MaximizeBox = false;
            Name = "PQRemoteConfigForm";
            Load += RemoteConfigurationForm_Load;
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            tabsContainer.ResumeLayout(false);
            tabConfig.ResumeLayout(false);
            tabRecorder.ResumeLayout(false);
            tabRecorder.PerformLayout();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Controls created by the designer. The four recorder views are found again through
        /// tabRecorder.Controls to fill _recorders.
        /// </summary>
        private TabControl tabsContainer;
        private TabPage tabConfig;
        private RemoteSetupView remoteSetupView;
        private TabPage tabRecorder;
        private PictureBox pictureBox1;
        private Label label1;
        private Label label2;
        private Button btnRead;
        private Button btnWrite;
        private TextBox debugTextBox;
        private ProgressBar progressBar;
        private GeneralRecorderView generalRecorderView;
        private Label labelRecorder;
        private ComboBox cmbRecorder;
        private Button btnStartRec;
        private Label lblRecStatus;
        private InrushRecorderView inrushRecorderView;
        private Label lblRunningTime;
        private Label label4;
        private System.Windows.Forms.Timer instTimeUpdate;
        private WaveformRecorderView waveformRecorderView;
        private Button btnCancel;
        private Button btnTrigger;
        private Button btnToggleDebug;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator2;
        private Label lblSyncStatus;
        private TransientRecorderView transientRecorderView;
        #endregion
    }
}
