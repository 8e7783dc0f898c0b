/*
 * Drives remote configuration of a connected recorder: it reads a settings project from the
 * instrument, shows it in a tree of recorder panels plus its own name and clock controls, and
 * writes it back. On load it builds the tree and panels and wakes the instrument through a
 * Commandor that owns the shared command queue; when the wake-up succeeds, the first settings read
 * starts. Read, write and recorder-tree tasks pause the status poller and disable controls, and
 * their callbacks restart polling; each status reply then updates node icons, panels and clock
 * fields. Callbacks from the command side are re-posted to the UI thread before they touch
 * controls. Settings can also be saved to a file, or loaded from one when its normalized file
 * version matches the instrument's.
 */
using Elsalix.PowerView.Analyzer.Properties;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.V3.Common.Xml;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Elsalix.PowerView.V3.Common.Xml.Settings;
using Elsalix.PowerView.V3.Common.Xml.Header;
using DevExpress.XtraEditors.DXErrorProvider;
using Elsalix.PowerView.Analyzer.RemoteConfiguration.DataValidator;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using System.Runtime.InteropServices.ComTypes;
using Elsalix.PowerView.V3.Common.Commands.Base;
using System.Threading.Tasks;
using DevExpress.XtraEditors.Controls;
using TabControl = System.Windows.Forms.TabControl;

using ListBox = System.Windows.Forms.ListBox;
using Label = System.Windows.Forms.Label;
using System;
using ComboBoxEdit = DevExpress.XtraEditors.ComboBoxEdit;
using DateEdit = DevExpress.XtraEditors.DateEdit;
using CustomItemDisplayTextEventArgs = DevExpress.XtraEditors.CustomItemDisplayTextEventArgs;
using TextEdit = DevExpress.XtraEditors.TextEdit;
using TimeZone = System.TimeZone;
using TreeNode = System.Windows.Forms.TreeNode;
using TreeView = System.Windows.Forms.TreeView;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
	#region Class:	PVRemoteConfigForm
	
	/// <summary>
	/// Also acts as one of its own IRecorderUC panels: placed first in RecorderUCs, it receives
	/// each refreshed ProjectUIF_PARAMS into bsSettings just as the recorder panels do.
	/// </summary>
	internal class PVRemoteConfigForm: PowerViewBaseForm, IRecorderUC
	{
		/// <summary>
		/// Reads the whole settings project. It is created in OnLoad, started by btnRead_Click, and
		/// reports to SettingsRead_Success or SettingsRead_Error.
		/// </summary>
		private ReadSettingsBatch _readSettingsBatch = null;

		/// <summary>
		/// Owns the command queue shared by the batches, the poller and SetTimeCmd; Init replaces
		/// it whenever the port is not ready.
		/// </summary>
		private Commandor _commandor = null;

		/// <summary>
		/// Holds this form first, then the panels from RecordersTree. It stays null until OnLoad,
		/// and both data and status refreshes loop over it.
		/// </summary>
		public IList<IRecorderUC> RecorderUCs = null;

		// Project settings.
		private Project _currentData = null;

		/// <summary>
		/// Takes the project through a delegate, so it sends whatever _currentData holds when it
		/// runs, including a project loaded from file.
		/// </summary>
		private ICommandBatch _writeSettingsBatch = null;

		/// <summary>
		/// Restarted after each task ends and after each status reply or timeout; stopped while a
		/// read, write or tree task runs.
		/// </summary>
		private IStatusPoller _statusPoller = null;

		private readonly PortWrapper _portWrapper;
		private readonly InstrumentDetectionProgress _instrumentDetectionProgress;
		/// <summary>
		/// Cleared when the user sets or picks a time, so status replies stop overwriting the clock
		/// fields until SetTimeCmd succeeds.
		/// </summary>
		private bool _allowEditTime = true;
		private RecordersTree _recorderTree;
		/// <summary>
		/// Base time for zone conversion in cbeUTC_SelectedIndexChanged. Each instrument time that
		/// is shown, and every change of dateEdit1, replaces it.
		/// </summary>
		private DateTime _lastValidTime = new DateTime(2000, 1, 1, 0, 0, 0);
		/// <summary>
		/// Zone offset, in minutes, in which _lastValidTime is expressed.
		/// </summary>
		private UTCItem _lastValidUtc = new UTCItem(0);

		private readonly UTCItemListGenerator _utcItemGenerator;
		private readonly RemoteRecorderNodeBuilder _remoteNodeFactory = new RemoteRecorderNodeBuilder();

		/// <summary>
		/// Model, file version and protocol version are fixed for the life of the form and decide
		/// which nodes, commands and controls it offers.
		/// </summary>
		private readonly PVInstrument _instrument;
		private readonly FileVersion _fileVersion;
		private readonly int _protocolVersion;
		/// <summary>
		/// True until the first status reply. While it is true, the settings read callbacks leave
		/// the controls disabled, and ReadStatus_Finished is what enables them.
		/// </summary>
		private bool _init=true;
		
		#region Constructor:	PVRemoteConfigForm()

		/// <summary>
		/// Constructor of the PVRemoteConfigForm class.
		/// </summary>
		public PVRemoteConfigForm(InstrumentDetectionProgress instrumentDetectionProgress)
		{
			_portWrapper = instrumentDetectionProgress.MyInstrumentDataProvider.PortWrapper;
			_instrumentDetectionProgress = instrumentDetectionProgress;
			_utcItemGenerator = new UTCItemListGenerator();

			// Creates the designer controls, so it must run before GenerateUtcItemsList fills
			// cbeUTC.
			InitializeComponent();

			GenerateUtcItemsList();

			_instrument = _instrumentDetectionProgress.InstrumentProperties.PQInstrumentDefinition.InstrumentModel;
			_fileVersion = _instrumentDetectionProgress.InstrumentProperties.PQInstrumentDefinition.FileVersionNormalized;
			_protocolVersion = _instrumentDetectionProgress.InstrumentProperties.PQInstrumentDefinition.ProtocolVersion;
		}

		#endregion

		private void GenerateUtcItemsList()
		{
			cbeUTC.Properties.Items.AddRange(_utcItemGenerator.GenerateList());
		}

		private void AddTreeViewNodes()
		{
			// The builder is chosen by file version and given the model and dealer. Each node's
			// Name must match a panel's RecorderName, or treeView1_AfterSelect finds no panel.
			var builder = _remoteNodeFactory.GetFactory(_fileVersion);
			var treeNodesToAdd = builder.Build(_instrument, _instrumentDetectionProgress.InstrumentProperties.PQInstrumentDefinition
				.Dealer);

			treeView1.Nodes.AddRange(treeNodesToAdd.ToArray());
		}

		private void InitializeDependentComponents()
		{
			// The name field is shown only when the file version supports the customer name
			// command. Its mask and its validation rule both come from the dealer's validator, the
			// rule using the variant with boundaries. In Manual mode the rule is checked only by
			// the explicit Validate call in btnWrite_Click.
			if (CustomerNameReadCmd.IsCmdSupported(_fileVersion))
			{
				CustomerNameValidatorFactory factory = new CustomerNameValidatorFactory();
				lblInstName.Visible = true;
				txtInstName.Visible = true;
				txtInstName.Properties.Mask.EditMask = factory
					.GetValidator(_instrumentDetectionProgress.InstrumentProperties.PQInstrumentDefinition.Dealer).Format;
				validationProvider.ValidationMode = ValidationMode.Manual;
				validationProvider.SetValidationRule(txtInstName, new CustomerNameValidationRule(factory.GetValidatorWithBoundary(_instrumentDetectionProgress.InstrumentProperties.PQInstrumentDefinition.Dealer)));
			}

			// Clock editing depends on the protocol version. When it is unsupported, cbeUTC keeps
			// the read-only state set in InitializeComponent.
			if (SetTimeCmd.IsCmdSupported(_protocolVersion))
			{
				btnSetTime.Visible = true;
				btnSystemTime.Visible = true;
				dateEdit1.Properties.Buttons[0].Enabled = true;
				dateEdit1.Properties.ReadOnly = false;
				cbeUTC.Properties.ReadOnly = false;
				cbeUTC.Visible = true;
				lblTimeZone.Visible=true;
			}
			else
			{
				btnSetTime.Visible = false;
				btnSystemTime.Visible = false;
				dateEdit1.Properties.Buttons[0].Enabled = false;
				dateEdit1.Properties.ReadOnly = true;
			}
		}

		/// <summary>
		/// Callback for the write batch's success, which may arrive off the UI thread. It re-posts
		/// itself with BeginInvoke and returns, so the body runs on the form's thread.
		/// </summary>
		private void UploadSettings_Success()
		{
			if (InvokeRequired)
			{
				BeginInvoke((Action) (UploadSettings_Success));
				return;
			}
			// Only restarts polling; the controls are re-enabled explicitly after the status text
			// is written.
			StopLongRunningTask();
			WriteSuccessStatus($"{Localization.GetString("UpdaterDone")} {DateTime.Now}");
			EnableControls();
		}

		private void UploadSettings_Error()
		{
			if (InvokeRequired)
			{
				BeginInvoke((Action) (UploadSettings_Error));
				return;
			}
			StopLongRunningTask();
			WriteErrorStatus(Localization.GetString("RemConfErrorCannotChange"));
			EnableControls();
		}

		/// <summary>
		/// Success callback of the read batch: the project is pushed into every panel and becomes
		/// _currentData.
		/// </summary>
		public void SettingsRead_Success(Project obj)
		{
			if (InvokeRequired)
			{
				BeginInvoke((Action) (() => SettingsRead_Success(obj)));
				return;
			}

			StopLongRunningTask();
			RefreshDataSources(obj);
			WriteSuccessStatus($"{Localization.GetString("UpdaterDone")} {DateTime.Now}");
			// During startup the first status reply enables the controls instead, so a read that
			// finishes first does not enable them early.
			if (_init==false)
				EnableControls();

		}

		private void SettingsRead_Error(TransferErrorType obj)
		{
			if (InvokeRequired)
			{
				BeginInvoke((Action) (() => SettingsRead_Error(obj)));
				return;
			}

			StopLongRunningTask();
			WriteErrorStatus(Localization.GetString("RemConfErrorCannotRead"));
			if (_init==false)
				EnableControls();
		}

		/// <summary>
		/// Handler for poller replies. The first reply ends startup by enabling the controls; every
		/// reply shows the connected icon, refreshes the nodes and panels, and restarts the poller.
		/// </summary>
		private void ReadStatus_Finished(object sender, RecorderStatusInfo e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<RecorderStatusInfo>(ReadStatus_Finished), sender, e);
				return;
			}

			if (_init == true)
			{
				EnableControls();
				_init = false;
			}
			tssLblStatusImage.Image = Resources.connected_16;
			RefreshNodeIcons(e);
			StartPooler();
		}

		/// <summary>
		/// A timeout only logs and polls again; the icon and the controls are left as they are.
		/// </summary>
		private void ReadStatus_Error(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<EventArgs>(ReadStatus_Error), sender, e);
				return;
			}
			Log.WriteLine("Status pooler timeout error");
			StartPooler();
		}

		private void RefreshDataSources(Project projectUifParams)
		{
			// The UIF parameters are expected at Items[1]. If that item has another type, the
			// panels keep their old data, yet _currentData is still replaced.
			var settings = projectUifParams.Items[1] as ProjectUIF_PARAMS;
			if (settings != null)
			{
				foreach (IRecorderUC uc in RecorderUCs)
				{
					uc.UpdateDataSource(settings);
				}
			}

			_currentData = projectUifParams;
		}

		/// <summary>
		/// Replaces any previous Commandor with a fresh one on the same command queue, which the
		/// batches and the poller hold, then sends a wake-up. func runs only after the wake-up
		/// succeeds.
		/// </summary>
		private void Init(Action<object, EventArgs> func=null)
		{
			_commandor?.Dispose();
			// On the first call _commandor is null, so a new empty queue is created.
			_commandor = new Commandor(_portWrapper, _commandor?.CommandQueue ?? new Queue<ICommand>(), new BinaryQueue());
			_commandor.RaiseCommandFinished += Commandor_RaiseCommandFinished;
			var wakeUpCmd = new WakeUpBatch(_commandor.CommandQueue);
			// x is the wake-up result. A value of 0 shows a warming-up message, which also
			// disables controls and stops polling, and waits 10 seconds before func runs.
			wakeUpCmd.FinishedCallbackSuccess = async (x) =>
			{
				if (x == 0)
				{
					StartLongRunningTask(null, new RecorderTextEventArgs(Localization.GetString("WarmingUpString")));
					await Task.Delay(10000);
				}
				// The reply arrives on the command thread: func runs on the form's thread, after OnLoad.
				if (func != null)
					BeginInvoke(func, null, EventArgs.Empty);
			};
			wakeUpCmd.Start();

			_commandor.StartCommandor();
		}

		/// <summary>
		/// Every finished command that carries a RecorderStatusInfo result, not only the poller's,
		/// refreshes the icons and panels.
		/// </summary>
		private void Commandor_RaiseCommandFinished(object sender, CommandFinishedEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<CommandFinishedEventArgs>(Commandor_RaiseCommandFinished), sender, e);
				return;
			}
			var commandSucc = e.Command as CommandBase<RecorderStatusInfo>;
			if (commandSucc != null)
			{
				RefreshNodeIcons(commandSucc.GetSuccessArgument());
			}
		}

		/// <summary>
		/// Resets the font on the top two levels of nodes and the background of top-level nodes,
		/// marks the selected node, then puts into pnlHost the panel whose RecorderName equals the
		/// node's Name. First throws if no panel matches.
		/// </summary>
		private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
		{

			//set default color of all nodes
			foreach (TreeNode tn in treeView1.Nodes)
			{
				foreach (TreeNode child in tn.Nodes)
				{
					child.NodeFont = new Font(treeView1.Font,
						treeView1.Font.Style | FontStyle.Regular);
				}

				tn.NodeFont = new Font(treeView1.Font,
					treeView1.Font.Style | FontStyle.Regular);
				tn.BackColor = Color.White;
			}

			e.Node.NodeFont = new Font(treeView1.Font,
				treeView1.Font.Style | FontStyle.Underline);

			e.Node.BackColor = this.BackColor;
			var name = e.Node.Name;
			RemoveFromMainContainer();
			var usercontrol = RecorderUCs.First(x => x.RecorderName == name);
			pnlHost.Controls.Add(usercontrol as Control);
		}

		#region Method:	RemoveFromMainContainer
		/// <summary>
		/// Removing user controls from the container.
		/// </summary>
		private void RemoveFromMainContainer()
		{
			// pnlHost holds at most one panel, so removing index 0 empties it; when it is empty,
			// nothing is removed.
			if (pnlHost.Controls.Count == 1)
			{
				pnlHost.Controls.RemoveAt(0);
			}
		}
		#endregion

		#region Method:	OnFormClosing(FormClosingEventArgs e) 
		/// <summary>
		/// Method called when the form is closing.
		/// </summary>
		/// <param name="e">Form closing event arguments.</param>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			StopPooler();
			_readSettingsBatch?.Dispose();
			if (_portWrapper != null)
			{
				_portWrapper.ClearBuffersSafe();
				_portWrapper.ForceStop();
				_portWrapper.Close();
			}

			if (_commandor != null)
			{
				_commandor.RaiseCommandFinished -= Commandor_RaiseCommandFinished;
				_commandor.Dispose();

				// Handlers are detached only when a Commandor exists, because OnLoad creates
				// _recorderTree and _statusPoller after Init has assigned it.
				_recorderTree.DetachHandlers();
				DetachHandlers();
			}
		}
		#endregion

		#region Method:	RefreshNodeIcons(RecorderStatusInfo recorderStatusInfo)
		/// <summary>
		/// StateImageIndex indexes imageList1, so each status value picks the image at that
		/// position. NodeGeneral must exist. The other three are set only when ContainsKey finds
		/// them, and it checks top-level nodes, while Find searches the whole tree.
		/// </summary>
		private void RefreshNodeIcons(RecorderStatusInfo recorderStatusInfo)
		{
			SetInstrumentSetupEnabled(recorderStatusInfo);
			treeView1.Nodes.Find("NodeGeneral", true)[0].StateImageIndex = (int)recorderStatusInfo.GeneralStatus;
			if (treeView1.Nodes.ContainsKey("NodeWave"))
				treeView1.Nodes.Find("NodeWave", true)[0].StateImageIndex = (int)recorderStatusInfo.WaveformStatus;
			if (treeView1.Nodes.ContainsKey("NodeTransient"))
				treeView1.Nodes.Find("NodeTransient", true)[0].StateImageIndex = (int)recorderStatusInfo.TransientsStatus;
			if (treeView1.Nodes.ContainsKey("NodeEmeter"))
				treeView1.Nodes.Find("NodeEmeter", true)[0].StateImageIndex = (int)recorderStatusInfo.EmeterStatus;

			foreach (IRecorderUC uc in RecorderUCs)
			{
				uc.UpdateRecorderStatusInfo(recorderStatusInfo);
			}
		}

		/// <summary>
		/// The name and clock group is editable only when all four recorders report STOPPED; any
		/// other status in any one of them disables it.
		/// </summary>
		private void SetInstrumentSetupEnabled(RecorderStatusInfo recorderStatusInfo)
		{
			if (recorderStatusInfo.GeneralStatus == RecorderStatusEnum.STOPPED
			    && recorderStatusInfo.TransientsStatus == RecorderStatusEnum.STOPPED
			    && recorderStatusInfo.WaveformStatus == RecorderStatusEnum.STOPPED
			    && recorderStatusInfo.EmeterStatus == RecorderStatusEnum.STOPPED)
				gbInstSetup.Enabled = true;
			else
				gbInstSetup.Enabled = false;
		}

		#endregion

		protected override void OnLoad(EventArgs args)
		{
			base.OnLoad(args);
			
			// Control visibility and tree nodes are set up before any instrument traffic starts.
			InitializeDependentComponents();
			AddTreeViewNodes();
			// Must run first, because the batches and poller below use _commandor.CommandQueue.
			// btnRead_Click, passed as the wake-up callback, needs _readSettingsBatch, which is
			// assigned after Init returns; Init posts it to this thread.
			Init(btnRead_Click);
			
			_readSettingsBatch = new ReadSettingsBatch(_commandor.CommandQueue, _protocolVersion);
			_readSettingsBatch.FinishedCallbackSuccess = SettingsRead_Success;
			_readSettingsBatch.FinishedCallbackError = SettingsRead_Error;
			// Given to RecordersTree with no callbacks set here; a second batch from the same data
			// source serves the Write button.
			var recorderWriteSettingsBatch = new WriteSettingsBatch(_commandor.CommandQueue, () => _currentData, _protocolVersion);
			var writeSettingsBatch = new WriteSettingsBatch(_commandor.CommandQueue, () => _currentData, _protocolVersion);
			writeSettingsBatch.FinishedCallbackSuccess = UploadSettings_Success;
			writeSettingsBatch.FinishedCallbackError = UploadSettings_Error;
			_writeSettingsBatch = writeSettingsBatch;

			var statusCmdProvider = new RecorderStatusCommandProvider(_fileVersion);
			
			_recorderTree = new RecordersTree(recorderWriteSettingsBatch, _instrumentDetectionProgress.InstrumentProperties, statusCmdProvider);
			// The form goes first, so its own bsSettings is refreshed along with the panels.
			RecorderUCs = new List<IRecorderUC>() {this};
			RecorderUCs.AddRange(_recorderTree.GetRecorderTree());
			
			// Requires the builder to have produced at least one node.
			treeView1.Nodes[0].Expand();
			
			_statusPoller = new StatusPoller(statusCmdProvider, _commandor.CommandQueue, _protocolVersion);
			AttachHandlers();

			// Turned off so that leaving the name box does not validate it; btnWrite_Click
			// validates it explicitly.
			txtInstName.CausesValidation = false;

			// Controls stay disabled until the first status reply reaches ReadStatus_Finished.
			DisableControls();
		}

		/// <summary>
		/// Handler for the tree's progress-stopped event. Like the parameterless overload, it only
		/// restarts polling; the tree's status events re-enable the controls.
		/// </summary>
		private void StopLongRunningTask(object sender, EventArgs eventArgs)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<EventArgs>(StopLongRunningTask), sender, eventArgs);
				return;
			}

			StartPooler();
		}

		private void StartLongRunningTask(object sender, RecorderTextEventArgs args)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<RecorderTextEventArgs>(StartLongRunningTask), sender, args);
				return;
			}

			// Polling is paused for the task. StopLongRunningTask restarts it, and the task's
			// success and error callbacks, or at startup the first status, re-enable the controls.
			DisableControls();
			StopPooler();
			WriteInfoStatus(args.Text);
		}

		/// <summary>
		/// Poller handlers feed status, icons and the clock; tree handlers feed the status bar and
		/// pause or resume polling around tree tasks. DetachHandlers must mirror this list.
		/// </summary>
		private void AttachHandlers()
		{
			_statusPoller.RecorderStatusError += ReadStatus_Error;
			_statusPoller.RecorderStatusReceived += ReadStatus_Finished;
			_statusPoller.InstrumentDateTimeReceived += SetDateTimeControl;
			_recorderTree.ReceivedStatusError += WriteErrorStatus;
			_recorderTree.ReceivedStatusSuccess += WriteSuccessStatus;
			_recorderTree.ProgressStartedCallback += StartLongRunningTask;
			_recorderTree.ProgressStoppedCallback += StopLongRunningTask;
		}

		private void DetachHandlers()
		{
			_statusPoller.RecorderStatusError -= ReadStatus_Error;
			_statusPoller.RecorderStatusReceived -= ReadStatus_Finished;
			_statusPoller.InstrumentDateTimeReceived -= SetDateTimeControl;

			_recorderTree.ReceivedStatusError -= WriteErrorStatus;
			_recorderTree.ReceivedStatusSuccess -= WriteSuccessStatus;
			_recorderTree.ProgressStartedCallback -= StartLongRunningTask;
			_recorderTree.ProgressStoppedCallback -= StopLongRunningTask;
		}

		/// <summary>
		/// Handler for time replies. The fields are overwritten only while neither editor has focus
		/// and no user time is pending, so input is not lost; the values shown also become the base
		/// for conversion.
		/// </summary>
		private void SetDateTimeControl(object sender, InstrumentTimeResponseArgs responseArgs)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<InstrumentTimeResponseArgs>(SetDateTimeControl), sender, responseArgs);
				return;
			}

			if (!cbeUTC.EditorContainsFocus && !dateEdit1.EditorContainsFocus && _allowEditTime)
			{
				cbeUTC.EditValue = new UTCItem((int)responseArgs.TimeZone.TotalMinutes);
				dateEdit1.DateTime = responseArgs.DateTime;
				_lastValidTime = responseArgs.DateTime;
				_lastValidUtc = new UTCItem((int)responseArgs.TimeZone.TotalMinutes);
			}

			// A non-zero GpsRtc makes the date editable, and zero makes it read-only; the zone box
			// stays editable in both cases.
			if (responseArgs.GpsRtc != 0)
			{
				dateEdit1.Properties.Buttons[0].Enabled = true;
				dateEdit1.Properties.ReadOnly = false;
				cbeUTC.Properties.ReadOnly = false;
				return;
			}

			dateEdit1.Properties.Buttons[0].Enabled = false;
			dateEdit1.Properties.ReadOnly = true;
			cbeUTC.Properties.ReadOnly = false;
		}

		private void StartPooler()
		{
			_statusPoller.Start();
		}

		private void StopPooler()
		{
			// Null-conditional so it can run from OnFormClosing before the poller exists.
			_statusPoller?.Stop();
		}

		#region UI Event handlers

		/// <summary>
		/// Also runs as the wake-up callback. If the port is not ready, it rebuilds the Commandor
		/// and checks again. If it is still not ready, connection settings open instead of a read.
		/// </summary>
		private void btnRead_Click(object sender, EventArgs e)
		{
			if (!_portWrapper.ReadyToSendReceive)
			{
				Init();
			}

			if (_portWrapper.ReadyToSendReceive)
			{
				StartLongRunningTask(null, new RecorderTextEventArgs(Localization.GetString("GetStepInfoREADING")));
				_readSettingsBatch.Start();
			}
			else
			{
				ShowSettings();
			}
		}

		private void btnWrite_Click(object sender, EventArgs e)
		{
			// In Manual mode this is the only check of the name. The name is copied into the
			// project only if it passes, and the write goes ahead either way.
			if (validationProvider.Validate(txtInstName))
			{
				GetCustomerText();
			}

			if (!_portWrapper.ReadyToSendReceive)
			{
				Init();
			}

			if (_portWrapper.ReadyToSendReceive)
			{
				StartLongRunningTask(null, new RecorderTextEventArgs(Localization.GetString("GetStepInfoWRITING")));
				_writeSettingsBatch.Start();
			}
			else
			{
				ShowSettings();
			}
		}

		/// <summary>
		/// Socket and IOio connections are restarted through the main form. Any other connection
		/// type opens the settings dialog modally and disposes it afterwards.
		/// </summary>
		private void ShowSettings()
		{
			if (InvokeRequired)
			{
				BeginInvoke(ShowSettings);
				return;
			}
			if (SettingsHelper<ViewOptions>.Current.Connection.ConnectionType == ConnectionType.Socket ||
			    SettingsHelper<ViewOptions>.Current.Connection.ConnectionType == ConnectionType.IOio)
			{
				MDIParentForm.MainForm.RestartSocket();
			}
			else
			{
				using (MainSettings settings = new MainSettings())
				{
					settings.ShowDialog(this);
				}
			}
		}

		private void GetCustomerText()
		{
			// The UIF parameters are expected at Items[1]; _currentData must already hold a
			// project, from a read or from a file.
			var projadminpars = _currentData.Items[1] as ProjectUIF_PARAMS;
			if (projadminpars != null)
			{
				projadminpars.CustomerName = txtInstName.Text;
			}
		}

		#region Events

		/// <summary>
		/// Tree status events also mark the end of a tree task, so the controls are re-enabled
		/// after the message.
		/// </summary>
		private void WriteErrorStatus(object sender, RecorderTextEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<RecorderTextEventArgs>(WriteErrorStatus), sender, e);
				return;
			}

			WriteErrorStatus(e.Text);
			EnableControls();
		}

		private void WriteSuccessStatus(object sender, RecorderTextEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<RecorderTextEventArgs>(WriteSuccessStatus), sender, e);
				return;
			}

			WriteSuccessStatus(e.Text);
			EnableControls();
		}

		#endregion

		private void WriteSuccessStatus(string msg)
		{
			WriteColoredStatus(msg, Color.Green);
		}

		/// <summary>
		/// Green marks success, red an error and blue in-progress information.
		/// </summary>
		private void WriteColoredStatus(string msg, Color color)
		{
			tssLblSettingStatusVal.Text = msg;
			tssLblSettingStatusVal.ForeColor = color;
		}

		private void WriteErrorStatus(string msg)
		{
			WriteColoredStatus(msg, Color.Red);
		}

		private void WriteInfoStatus(string msg)
		{
			WriteColoredStatus(msg, Color.Blue);
		}

		/// <summary>
		/// The Continuous style stops the marquee animation that is shown while busy.
		/// </summary>
		public void EnableControls()
		{
			toolStripProgressBar1.Style = ProgressBarStyle.Continuous;
			SetControlsEnabled(true);
		}

		private void DisableControls()
		{
			toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
			SetControlsEnabled(false);
		}

		/// <summary>
		/// The name and clock group box is not in this list; SetInstrumentSetupEnabled sets it from
		/// recorder status.
		/// </summary>
		private void SetControlsEnabled(bool state)
		{
			pnlHost.Enabled = state;
			btnRead.Enabled = state;
			btnWrite.Enabled = state;
			dateEdit1.Enabled = state;
			btnSetTime.Enabled = state;
			btnSystemTime.Enabled = state;
			cbeUTC.Enabled = state;
		}
		#endregion
    
		/// <summary>
		/// Only restarts polling; each caller re-enables the controls itself when appropriate.
		/// </summary>
		private void StopLongRunningTask()
		{
			StartPooler();
		}

		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			// Writes _currentData as XML through the cached serializer; the using block closes the
			// stream.
			var dialog = new SaveFileDialog {Filter = @"Settings files|*.set|All Files|*.*", FilterIndex = 1};
			if (dialog.ShowDialog() != DialogResult.OK) return;
			
			using (Stream file = dialog.OpenFile())
			{
				XmlSerializerCache<Project>.GetInstance().Serialize(file, _currentData);
			}
			
		}

		private void openToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var dialog = new OpenFileDialog {Filter = @"Settings files|*.set|All Files|*.*", FilterIndex = 1};
			Project loaded;
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				using (Stream file = dialog.OpenFile())
				{
					loaded = (Project)XmlSerializerCache<Project>.GetInstance().Deserialize(file);
				}
			}
			else return;
			
			// Items[0] must be a ProjectFILE_HEADER whose FILE_VERSION parses as an int. The
			// normalized value must equal the connected instrument's version, or the file is
			// rejected and _currentData is left untouched.
			var version = new FileVersionNormalizer().Normalize(int.Parse(((ProjectFILE_HEADER)loaded.Items[0]).FILE_VERSION));
			if (version.Equals(_fileVersion))
			{
				_currentData = loaded;
				RefreshDataSources(_currentData);
			}
			else
			{
				MessageBox.Show(Resources.SettingsFileversionNotSupported, Localization.GetString("Error"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The form's IRecorderUC identity; panels are matched to tree nodes by this name.
		/// </summary>
		public string RecorderName { get { return "";}}
		public void UpdateRecorderStatusInfo(RecorderStatusInfo recorderStatus)
		{
			
		}
		/// <summary>
		/// Source of txtInstName's CustomerName binding.
		/// </summary>
		public void UpdateDataSource(ProjectUIF_PARAMS projectUifParams)
		{
			bsSettings.DataSource = projectUifParams;
		}


		private void btnSetTime_Click(object sender, EventArgs e)
		{
			_allowEditTime = false;
			GenerateSetTimeCmd();
		}

		/// <summary>
		/// Shows the chosen time and zone for confirmation, then queues a SetTimeCmd on the shared
		/// Commandor.
		/// </summary>
		private void GenerateSetTimeCmd()
		{
			var newTime = dateEdit1.DateTime;
			// The arguments are days, hours, minutes and seconds, so an item of 90 minutes gives
			// 01:30:00. A UTCItem must be selected.
			TimeSpan timeZone = new TimeSpan(0, 0, ((UTCItem)cbeUTC.SelectedItem).Minutes, 0);
			if (MessageBox.Show(string.Format(Resources.SetInstrumentTimeText, newTime, cbeUTC.EditValue),
				    Resources.SetInstrumentTimeWarning, MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
				    MessageBoxDefaultButton.Button1) == DialogResult.OK)
			{
				int rtc;
				// A GpsRtc of 1 or 2 sends rtc 0; any other value, including 0, sends 1.
				if (_statusPoller.GpsRtc == 1 || _statusPoller.GpsRtc == 2)
				{
					rtc = 0;
				}
				else
				{
					rtc = 1;
				}

				var cmd = new SetTimeCmd(new InstrumentTimeResponse(newTime, timeZone, rtc));
				// Only success allows clock updates again. After Cancel in the dialog, or a
				// command without success, _allowEditTime stays false.
				cmd.FinishedCallbackSuccess = () => { _allowEditTime = true; };
				_commandor.EnqueueCommand(cmd);
			}
		}

		private void cbeUTC_Properties_CustomItemDisplayText(object sender, CustomItemDisplayTextEventArgs e)
		{
			e.DisplayText = ((UTCItem)e.Item).ToString();
		}

		private void cbeUTC_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Swallows typed characters, so the zone can only be picked from the list.
			e.Handled = true;
		}

		private void cbeUTC_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Moves the shown time from the last known zone to the newly picked one by removing
			// the old offset and adding the new one. For example, 12:00 at +60 minutes, switched
			// to +120, shows 13:00. The shown time is then the base for the next pick, so the
			// picked zone becomes the base zone.
			var time = _lastValidTime.AddMinutes(-_lastValidUtc.Minutes).AddMinutes(((UTCItem)cbeUTC.EditValue).Minutes);
			dateEdit1.DateTime = time;
			_lastValidUtc = (UTCItem)cbeUTC.EditValue;
		}

		private void cbeUTC_Popup(object sender, EventArgs e)
		{
			// Highlights the current value in the list when it opens.
			cbeUTC.SelectedIndex = cbeUTC.Properties.Items.IndexOf(cbeUTC.EditValue);
		}

		private void dateEdit1_EditValueChanged(object sender, EventArgs e)
		{
			_lastValidTime = ((DateEdit)sender).DateTime;
		}

		protected override CreateParams CreateParams
		{
			get
			{
				// add the WS_EX_COMPOSITED flag to any form that uses this class
				CreateParams createParamsVal = base.CreateParams;
				createParamsVal.ExStyle |= 0x02000000;
				return createParamsVal;
			}
		}

		/// <summary>
		/// Loads the PC's local time and current UTC offset into the fields. The zone is set first
		/// and the time after, so the local time replaces any time the zone handler computed.
		/// _allowEditTime ends false, so polling does not overwrite the fields before Set Time.
		/// </summary>
		private void Button1_Click(object sender, EventArgs e)
		{
			_allowEditTime = true;
			TimeZone timeZone = TimeZone.CurrentTimeZone;
			DateTime time = DateTime.Now;
			System.TimeSpan ts = timeZone.GetUtcOffset(time);
			UTCItem utcItem = new UTCItem((int)ts.TotalMinutes);
			cbeUTC.SelectedItem = utcItem;
			dateEdit1.DateTime = time;
			_allowEditTime = false;
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		public Elsalix.PowerView.Controls.DoubleBufferedTreeView treeView1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.Button btnRead;
		private System.Windows.Forms.Button btnWrite;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
		private System.Windows.Forms.ToolStripStatusLabel tssLblSettingStatuslbl;
		private System.Windows.Forms.ToolStripStatusLabel tssLblSettingStatusVal;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolStripStatusLabel tssLblStatusImage;
		private System.Windows.Forms.Label lblInstName;
		private DevExpress.XtraEditors.TextEdit txtInstName;
		private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider validationProvider;
		private System.Windows.Forms.BindingSource bsSettings;
		private DevExpress.XtraEditors.DateEdit dateEdit1;
		private System.Windows.Forms.Label lblInstTime;
		private System.Windows.Forms.Button btnSetTime;
		private DevExpress.XtraEditors.ComboBoxEdit cbeUTC;
		private System.Windows.Forms.Label lblTimeZone;
		private System.Windows.Forms.GroupBox gbInstSetup;
		private System.Windows.Forms.Button btnSystemTime;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		/// <summary>
		/// Hosts the panel of the selected tree node, one panel at a time.
		/// </summary>
		private System.Windows.Forms.Panel pnlHost;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Parts that affect behaviour: treeView1 takes its state images from
		/// imageList1, whose five entries are indexed by status values; txtInstName binds EditValue
		/// to CustomerName on bsSettings; dateEdit1 and cbeUTC start read-only until
		/// InitializeDependentComponents or a time reply unlocks them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PVRemoteConfigForm));
			DevExpress.XtraEditors.DXErrorProvider.ConditionValidationRule conditionValidationRule1 = new DevExpress.XtraEditors.DXErrorProvider.ConditionValidationRule();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.treeView1 = new Elsalix.PowerView.Controls.DoubleBufferedTreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.btnRead = new System.Windows.Forms.Button();
			this.btnWrite = new System.Windows.Forms.Button();
			this.pnlHost = new System.Windows.Forms.Panel();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.tssLblStatusImage = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.tssLblSettingStatuslbl = new System.Windows.Forms.ToolStripStatusLabel();
			this.tssLblSettingStatusVal = new System.Windows.Forms.ToolStripStatusLabel();
			this.lblInstName = new System.Windows.Forms.Label();
			this.txtInstName = new DevExpress.XtraEditors.TextEdit();
			this.bsSettings = new System.Windows.Forms.BindingSource(this.components);
			this.validationProvider = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
			this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
			this.lblInstTime = new System.Windows.Forms.Label();
			this.btnSetTime = new System.Windows.Forms.Button();
			this.cbeUTC = new DevExpress.XtraEditors.ComboBoxEdit();
			this.lblTimeZone = new System.Windows.Forms.Label();
			this.gbInstSetup = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.btnSystemTime = new System.Windows.Forms.Button();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtInstName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bsSettings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.validationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeUTC.Properties)).BeginInit();
			this.gbInstSetup.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// menuStrip1
			// 
			this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem});
			resources.ApplyResources(this.menuStrip1, "menuStrip1");
			this.menuStrip1.Name = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.openToolStripMenuItem,
			this.toolStripSeparator2,
			this.toolStripMenuItem1,
			this.toolStripSeparator1,
			this.closeToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
			// 
			// openToolStripMenuItem
			// 
			resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// toolStripMenuItem1
			// 
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// closeToolStripMenuItem
			// 
			resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
			// 
			// newToolStripMenuItem
			// 
			resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
			this.newToolStripMenuItem.Name = "newToolStripMenuItem";
			// 
			// treeView1
			// 
			resources.ApplyResources(this.treeView1, "treeView1");
			this.treeView1.Name = "treeView1";
			this.treeView1.StateImageList = this.imageList1;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "stop_16.png");
			this.imageList1.Images.SetKeyName(1, "trigger_16.png");
			this.imageList1.Images.SetKeyName(2, "record_16.png");
			this.imageList1.Images.SetKeyName(3, "save_16.png");
			this.imageList1.Images.SetKeyName(4, "question_16.png");
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.treeView1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.pnlHost, 1, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.Controls.Add(this.btnRead);
			this.flowLayoutPanel1.Controls.Add(this.btnWrite);
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// btnRead
			// 
			this.btnRead.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.Online;
			resources.ApplyResources(this.btnRead, "btnRead");
			this.btnRead.Name = "btnRead";
			this.btnRead.UseVisualStyleBackColor = true;
			this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
			// 
			// btnWrite
			// 
			this.btnWrite.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.saveHS;
			resources.ApplyResources(this.btnWrite, "btnWrite");
			this.btnWrite.Name = "btnWrite";
			this.btnWrite.UseVisualStyleBackColor = true;
			this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
			// 
			// pnlHost
			// 
			resources.ApplyResources(this.pnlHost, "pnlHost");
			this.pnlHost.Name = "pnlHost";
			// 
			// statusStrip1
			// 
			this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tssLblStatusImage,
			this.toolStripProgressBar1,
			this.tssLblSettingStatuslbl,
			this.tssLblSettingStatusVal});
			resources.ApplyResources(this.statusStrip1, "statusStrip1");
			this.statusStrip1.Name = "statusStrip1";
			// 
			// tssLblStatusImage
			// 
			this.tssLblStatusImage.Image = global::Elsalix.PowerView.Analyzer.Properties.Resources.disconnected_16;
			this.tssLblStatusImage.Name = "tssLblStatusImage";
			resources.ApplyResources(this.tssLblStatusImage, "tssLblStatusImage");
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.MarqueeAnimationSpeed = 70;
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
			this.toolStripProgressBar1.Step = 0;
			this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// tssLblSettingStatuslbl
			// 
			this.tssLblSettingStatuslbl.Name = "tssLblSettingStatuslbl";
			resources.ApplyResources(this.tssLblSettingStatuslbl, "tssLblSettingStatuslbl");
			// 
			// tssLblSettingStatusVal
			// 
			this.tssLblSettingStatusVal.Name = "tssLblSettingStatusVal";
			resources.ApplyResources(this.tssLblSettingStatusVal, "tssLblSettingStatusVal");
			// 
			// lblInstName
			// 
			resources.ApplyResources(this.lblInstName, "lblInstName");
			this.lblInstName.Name = "lblInstName";
			// 
			// txtInstName
			// 
			this.txtInstName.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bsSettings, "CustomerName", true));
			resources.ApplyResources(this.txtInstName, "txtInstName");
			this.txtInstName.Name = "txtInstName";
			this.txtInstName.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtInstName.Properties.Mask.MaskType")));
			conditionValidationRule1.ErrorText = "This value is not valid";
			this.validationProvider.SetValidationRule(this.txtInstName, conditionValidationRule1);
			// 
			// bsSettings
			// 
			this.bsSettings.DataSource = typeof(Elsalix.PowerView.V3.Common.Xml.ProjectUIF_PARAMS);
			// 
			// dateEdit1
			// 
			resources.ApplyResources(this.dateEdit1, "dateEdit1");
			this.dateEdit1.Name = "dateEdit1";
			this.dateEdit1.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateEdit1.Properties.Buttons"))), resources.GetString("dateEdit1.Properties.Buttons1"), ((int)(resources.GetObject("dateEdit1.Properties.Buttons2"))), ((bool)(resources.GetObject("dateEdit1.Properties.Buttons3"))), ((bool)(resources.GetObject("dateEdit1.Properties.Buttons4"))), ((bool)(resources.GetObject("dateEdit1.Properties.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("dateEdit1.Properties.Buttons6"), resources.GetObject("dateEdit1.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("dateEdit1.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("dateEdit1.Properties.Buttons9"))))});
			this.dateEdit1.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
			this.dateEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateEdit1.Properties.CalendarTimeProperties.Buttons"))))});
			this.dateEdit1.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Classic;
			this.dateEdit1.Properties.DisplayFormat.FormatString = "G";
			this.dateEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.dateEdit1.Properties.EditFormat.FormatString = "G";
			this.dateEdit1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.dateEdit1.Properties.Mask.EditMask = resources.GetString("dateEdit1.Properties.Mask.EditMask");
			this.dateEdit1.Properties.ReadOnly = true;
			this.dateEdit1.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
			this.dateEdit1.EditValueChanged += new System.EventHandler(this.dateEdit1_EditValueChanged);
			// 
			// lblInstTime
			// 
			resources.ApplyResources(this.lblInstTime, "lblInstTime");
			this.lblInstTime.Name = "lblInstTime";
			// 
			// btnSetTime
			// 
			resources.ApplyResources(this.btnSetTime, "btnSetTime");
			this.btnSetTime.Name = "btnSetTime";
			this.btnSetTime.UseVisualStyleBackColor = true;
			this.btnSetTime.Click += new System.EventHandler(this.btnSetTime_Click);
			// 
			// cbeUTC
			// 
			resources.ApplyResources(this.cbeUTC, "cbeUTC");
			this.cbeUTC.Name = "cbeUTC";
			this.cbeUTC.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeUTC.Properties.Buttons"))))});
			this.cbeUTC.Properties.ReadOnly = true;
			this.cbeUTC.Properties.CustomItemDisplayText += new DevExpress.XtraEditors.CustomItemDisplayTextEventHandler(this.cbeUTC_Properties_CustomItemDisplayText);
			this.cbeUTC.SelectedIndexChanged += new System.EventHandler(this.cbeUTC_SelectedIndexChanged);
			this.cbeUTC.Popup += new System.EventHandler(this.cbeUTC_Popup);
			this.cbeUTC.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbeUTC_KeyPress);
			// 
			// lblTimeZone
			// 
			resources.ApplyResources(this.lblTimeZone, "lblTimeZone");
			this.lblTimeZone.Name = "lblTimeZone";
			// 
			// gbInstSetup
			// 
			resources.ApplyResources(this.gbInstSetup, "gbInstSetup");
			this.gbInstSetup.Controls.Add(this.tableLayoutPanel2);
			this.gbInstSetup.Name = "gbInstSetup";
			this.gbInstSetup.TabStop = false;
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.lblInstName, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.btnSystemTime, 3, 1);
			this.tableLayoutPanel2.Controls.Add(this.lblInstTime, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.lblTimeZone, 2, 0);
			this.tableLayoutPanel2.Controls.Add(this.txtInstName, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.btnSetTime, 4, 1);
			this.tableLayoutPanel2.Controls.Add(this.dateEdit1, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.cbeUTC, 2, 1);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// btnSystemTime
			// 
			resources.ApplyResources(this.btnSystemTime, "btnSystemTime");
			this.btnSystemTime.Name = "btnSystemTime";
			this.btnSystemTime.UseVisualStyleBackColor = true;
			this.btnSystemTime.Click += new System.EventHandler(this.Button1_Click);
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel1, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.gbInstSetup, 0, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// PVRemoteConfigForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.tableLayoutPanel3);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.menuStrip1);
			this.DoubleBuffered = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "PVRemoteConfigForm";
			this.ShowIcon = false;
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtInstName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bsSettings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.validationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbeUTC.Properties)).EndInit();
			this.gbInstSetup.ResumeLayout(false);
			this.gbInstSetup.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}

	#endregion
}
