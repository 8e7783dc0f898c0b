/*
 * Shows the state of a remote link from this computer through a router and a server to an
 * instrument, in a window and a tray icon, and opens or closes either a listening port or a plink
 * tunnel. Status objects of RemoteStatusManager drive colors, images and labels through data
 * bindings and converter methods; while a tunnel is down, SetLines paints the server and router
 * parts from the tunnel state instead. Tunnel, port manager and server notifier events arrive off
 * the UI thread and are marshalled with Invoke or BeginInvoke; most end in a balloon tip. Setup
 * runs constructor, then Load, then Shown, then LoadDelayed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.RemoteConnection.Plink;
using Control = System.Windows.Forms.Control;

namespace Elsalix.PowerView.RemoteConnection
{
	public class RemoteConnectionForm : PowerViewBaseForm 
	{
		/// <summary>
		/// Active bindings; each is cleared and the list emptied before it is rebuilt, so two
		/// binding sets never drive the same control at once.
		/// </summary>
		private readonly List<BindingDataSource> _bindings = new List<BindingDataSource>();
		private readonly IRemoteServerConfiguration _config;
		private readonly IPlinkManager _plinkManager;
		private readonly ManagerReconnector _reconnector;
		private readonly RemoteStatusManager _manager;
		/// <summary>
		/// The dial prompt; null when none is open, and set back to null by its FormClosed handler.
		/// </summary>
		private UserPhoneCallNotifyForm _userShouldCallTheModemNow;
		/// <summary>
		/// Set only by the tray menu's Close, so that OnFormClosing tears down instead of hiding to
		/// the tray.
		/// </summary>
		private bool _allowClosing;
		/// <summary>
		/// Built once per type and shared by every form; the converters return these instances
		/// rather than new icons.
		/// </summary>
		private static readonly Icon OfflineIcon = Utility.GetIconFromBitmap(Images.Offline);
		private static readonly Icon OnlineIcon = Utility.GetIconFromBitmap(Images.Online);
		private static readonly Icon ErrorIcon = Utility.GetIconFromBitmap(Images.Error);
		private static readonly Icon WaitingIcon = Utility.GetIconFromBitmap(Images.Waiting);

		/// <summary>
		/// Designer-created controls. line1 to line5 follow the instrument's connection color; the
		/// server and router lines and images are bound only when BindControls' tunnel condition
		/// holds.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Elsalix.PowerView.Controls.Line routerStatusLine;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox4;
		private Elsalix.PowerView.Controls.Line serverStatusLineA;
		private Elsalix.PowerView.Controls.Line serverStatusLineB;
		private Elsalix.PowerView.Controls.Line instServerStatusLineB;
		private Elsalix.PowerView.Controls.Line instServerStatusLineA;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.PictureBox routerStatusImage;
		private System.Windows.Forms.PictureBox serverStatusImage;
		private System.Windows.Forms.PictureBox instServerStatusImage;
		private System.Windows.Forms.Label lblCompSwVersion;
		private System.Windows.Forms.Label lblCompIp;
		private System.Windows.Forms.Label lblCompStatus;
		private System.Windows.Forms.Label routerStatusLabel;
		private System.Windows.Forms.Label serverStatusLabel;
		private System.Windows.Forms.Label instServerStatusLabel;
		private System.Windows.Forms.Label lblRouterIp;
		private System.Windows.Forms.Label lblRouterStatus;
		private System.Windows.Forms.Label lblInstIp;
		private System.Windows.Forms.Label lblInstStatus;
		private System.Windows.Forms.Label lblServerStatus;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.NotifyIcon _trayIcon;
		private System.Windows.Forms.ContextMenuStrip _mainContextMenu;
		private System.Windows.Forms.ToolStripMenuItem showStatusToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
		private System.Windows.Forms.Label lblServerRetrying;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox portTb;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblInstPhone;
		private System.Windows.Forms.Label lblInstSerial;
		private System.Windows.Forms.Label lblManagerAutoRetrying;
		public System.Windows.Forms.Button btnConnect;
		private Elsalix.PowerView.Controls.Line line5;
		private Elsalix.PowerView.Controls.Line line4;
		private Elsalix.PowerView.Controls.Line line1;
		private Elsalix.PowerView.Controls.Line line3;
		private Elsalix.PowerView.Controls.Line line2;
		
		/// <summary>
		/// Sets the font and scaling before InitializeComponent builds the controls, then makes the
		/// tray icon visible with the offline icon so it exists before any status is known.
		/// </summary>
		public RemoteConnectionForm()
		{
			Font = SystemFonts.MessageBoxFont;
			AutoScaleMode = AutoScaleMode.None;
			InitializeComponent();
			WindowState = FormWindowState.Normal;
			// The button text is drawn two points larger than the form font, in the same family.
			btnConnect.Font = new Font(btnConnect.Font.FontFamily, btnConnect.Font.Size + 2.0f, FontStyle.Regular);
			_trayIcon.Icon = OfflineIcon;
			_trayIcon.ContextMenuStrip = _mainContextMenu;
			_trayIcon.Visible = true;
		}

		/// <summary>
		/// The tunnel events are subscribed here, before the form has a handle; Load is hooked so
		/// the remaining setup waits until the form is loaded.
		/// </summary>
		public RemoteConnectionForm(IRemoteServerConfiguration config, IPlinkManager plinkManager, RemoteStatusManager manager, ManagerReconnector reconnector)
			: this()
		{
			_config = config;
			_plinkManager = plinkManager;
			_manager = manager;
			_reconnector = reconnector;
			_plinkManager.ConnectedEvent += _plinkManager_ConnectedEvent;
			_plinkManager.DisconnectedEvent += _plinkManager_DisconnectedEvent;
			_plinkManager.IsConnectingChangedEvent += _plinkManager_IsConnectingChangedEvent;
			Load += NetworkStatusForm_Load;
		}

		/// <summary>
		/// Raised on the tunnel manager's thread. While a tunnel is starting the button is
		/// disabled; the Connected or Disconnected handler enables it again.
		/// </summary>
		void _plinkManager_IsConnectingChangedEvent(object sender, EventArgs e)
		{
			// Invoke needs a window handle; an event raised before the form is created is dropped,
			// and the status is read afresh when bindings are built.
			if (!IsHandleCreated)
			{
				return;
			}
			Invoke(new Action(() => {
				if (_plinkManager.IsConnecting)
				{
					btnConnect.Enabled = false;
					btnConnect.Text = Localization.GetString("ButtonCommandConnect");
				}
				SetLines();
			}));
		}

		/// <summary>
		/// Paints the server and router parts from the tunnel state alone. Bindings are cleared
		/// first so that bound values cannot overwrite what is set here.
		/// </summary>
		private void SetLines()
		{
			ClearBindings();
			lblServerRetrying.Text = "";
			lblServerStatus.Text = "";
			// The three branches cover every combination of IsConnecting and IsConnected: starting
			// is waiting, stopped and unconnected is an error, and stopped and connected is
			// success.
			if (_plinkManager.IsConnecting)
			{
				SetStatus(0xffa500, Color.DarkOrange, Images.Question, "RemoteStatusWaiting");
				return;
			}
			if (!_plinkManager.IsConnecting && !_plinkManager.IsConnected)
			{
				SetStatus(0x7b0000, Color.DarkRed, Images.Error1, "RemoteStatusError");
				return;
			}
			if (!_plinkManager.IsConnecting && _plinkManager.IsConnected)
			{
				SetStatus(0x8eb02a, Color.Green, Images.Success, "RemoteStatusConnected");
				return;
			}
		}

		/// <summary>
		/// instColor is an 0xRRGGBB value, drawn opaque. serverColor is used as given.
		/// </summary>
		private void SetStatus(int instColor, Color serverColor, Image image, string status)
		{
			// Color.FromArgb(int) takes the high byte as alpha, which is 0 for these values, so
			// alpha is forced to 255. For example, 0x8eb02a gives R 142, G 176, B 42, the same
			// green that GetStatusProjection uses for Success.
			serverStatusLineA.ForeColor = Color.FromArgb(255, Color.FromArgb(instColor));
			serverStatusLineB.ForeColor = Color.FromArgb(255, Color.FromArgb(instColor));
			routerStatusLine.ForeColor = Color.FromArgb(255, Color.FromArgb(instColor));
			serverStatusLabel.ForeColor = Color.FromArgb(255, Color.FromArgb(instColor));
			routerStatusLabel.ForeColor = Color.FromArgb(255, Color.FromArgb(instColor));
			line1.ForeColor = serverColor;
			line2.ForeColor = serverColor;
			line3.ForeColor = serverColor;
			line4.ForeColor = serverColor;
			line5.ForeColor = serverColor;
			// This sets Image, while the bindings set BackgroundImage; BindControls clears Image
			// so that it does not hide the bound picture.
			routerStatusImage.Image = image;
			serverStatusImage.Image = image;
			routerStatusLabel.Text = Localization.GetString(status);
			serverStatusLabel.Text = Localization.GetString(status);
		}

		/// <summary>
		/// Invoke blocks the tunnel manager's thread until the UI thread has run the update. The
		/// tunnel's failure is shown with its reason.
		/// </summary>
		void _plinkManager_DisconnectedEvent(object sender, EventArgs e)
		{
			Invoke(new Action(() => {
				btnConnect.Enabled = true;
				btnConnect.Text = Localization.GetString("ButtonCommandConnect");
			}));
			// The text comes from EventArgsExt<string>.Value when the event carries one; any other
			// args, or a null value, fall back to the generic error message.
			ShowBalloonTip(Localization.GetString("RemoteConnectionErrorTitle"), (e as EventArgsExt<string>)?.Value ?? Localization.GetString("RemoteConnectionErrorMsg"), ToolTipIcon.Warning);
		}

		/// <summary>
		/// A new tunnel state allows server and router to be bound, so every binding is rebuilt.
		/// The listener opens on the port the tunnel's remote forward delivers to, and registers
		/// with the server through the tunnel.
		/// </summary>
		void _plinkManager_ConnectedEvent(object sender, EventArgs e)
		{
			Invoke(new Action(() => {
				// The port is set before OpenAsync so that the listener opens on the tunnel's
				// forwarded port rather than on a stale configured one.
				_config.SocketPort = _plinkManager.Options.RemoteForwardDestinationPort;
				_manager.Manager.OpenAsync();
				btnConnect.Enabled = true;
				btnConnect.Text = Localization.GetString("ButtonCommandDisconnect");
				// Rebinding after the tunnel reports connected makes BindControls' condition true,
				// so the server and router bindings replace SetLines' fixed colors.
				ClearBindings();
				BindControls();
			}));
		}

		/// <summary>
		/// In laptopPlink mode the port comes from the tunnel options, so the box is read-only.
		/// GetPortTbEnableFromStatus also keeps it disabled once bound.
		/// </summary>
		private void NetworkStatusForm_Load(object sender, EventArgs e)
		{
			Shown += NetworkStatusForm_Shown;
			if (_config.ConnectionType == ConnectionType.laptopPlink)
			{
				portTb.Enabled = false;
			}
		}

		/// <summary>
		/// Binding and handler setup is queued rather than run inside Shown, so the window is
		/// painted before that work starts.
		/// </summary>
		void NetworkStatusForm_Shown(object sender, EventArgs e)
		{
			GuiThreadQueue.Add(LoadDelayed, 50);
		}

		/// <summary>
		/// Bindings come first, so the controls show the current state before any change handler
		/// can fire. If the server is already reached and the instrument has a phone number, the
		/// dial prompt opens at once.
		/// </summary>
		void LoadDelayed()
		{
			BindControls();
			AttachHandlers();
			if (_manager.Server.Status == NetworkStatus.Success && !String.IsNullOrEmpty(_config.SelectedInstrument.PhoneNumber))
			{
				TellUserToDialModem();
			}
		}
		
		/// <summary>
		/// Attach and detach must stay paired: a second attach without a detach would register each
		/// handler twice.
		/// </summary>
		private void AttachHandlers()
		{
			if (_manager == null)
			{
				return;
			}
			_manager.Manager.PropertyChanged += Manager_PropertyChanged;
			_manager.ServerNotifier.PropertyChanged += ServerNotifier_PropertyChanged;
			_manager.Manager.ServerCallbackSuccess += Manager_ServerCallbackSuccess;
		}

		private void DetachHandlers()
		{
			if (_manager == null)
			{
				return;
			}
			_manager.Manager.PropertyChanged -= Manager_PropertyChanged;
			_manager.ServerNotifier.PropertyChanged -= ServerNotifier_PropertyChanged;
			_manager.Manager.ServerCallbackSuccess -= Manager_ServerCallbackSuccess;
		}

		/// <summary>
		/// Success and Exception results are filtered on the calling thread, before marshalling.
		/// The rest show an info balloon.
		/// </summary>
		void ServerNotifier_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			var type = _manager.ServerNotifier.State.Type;
			if (type == ResultType.Success || type == ResultType.Exception)
			{
				return; // This is ok, no need to bother the user...
			}
			// The handler queues itself on the UI thread with the same arguments and returns. The
			// queued call re-reads State, which may have changed in between.
			if (InvokeRequired)
			{
				BeginInvoke(new System.ComponentModel.PropertyChangedEventHandler(ServerNotifier_PropertyChanged), new[] { sender, e });
				return;
			}
			// The enum member's name is the lookup key for the localized title; an empty message
			// is replaced by a fixed text.
			string title = Localization.GetServerResponse(type.ToString());
			string txt = _manager.ServerNotifier.State.Message;
			if (String.IsNullOrEmpty(txt))
			{
				txt = Localization.GetString("NoAdditionalInfo");
			}
			ShowBalloonTip(title, txt, ToolTipIcon.Info);
		}

		/// <summary>
		/// Closed always brings the form back and dismisses the dial prompt. Connected only
		/// dismisses the prompt, because a client has reached the port.
		/// </summary>
		private void Manager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Queued to the UI thread, where the handler reads the manager's current State and not
			// the changed property's name.
			if (InvokeRequired)
			{
				BeginInvoke(new System.ComponentModel.PropertyChangedEventHandler(Manager_PropertyChanged), new[] { sender, e });
				return;
			}
			var state = _manager.Manager.State;
			switch (state)
			{
				case TcpManagerState.Closed:
					if (_manager.Manager.KeyMismatch)
					{
						ShowBalloonTip(Localization.GetString("KeyMismatchErrorTitle"), Localization.GetString("RemoteConnectionErrorMsg"), ToolTipIcon.Warning);
					}
					else
					{
						ShowBalloonTip(Localization.GetString("RemoteConnectionErrorTitle"), Localization.GetString("RemoteConnectionErrorMsg"), ToolTipIcon.Warning);
					}
					ShowForm();
					CloseNotifyDialForm();
					break;
				case TcpManagerState.Listening:
					// The balloon text is formatted with the listening port and the short
					// application name.
					ShowBalloonTip(Localization.GetString("SocketOpenTitle"), Localization.GetAndFormat("SocketOpen", _manager.Manager.Port.ToString(), VendorInfo.AppNameShort), ToolTipIcon.Info);
					break;
				case TcpManagerState.Connected:
					var clientIp = _manager.Manager.ClientIP;
					ShowBalloonTip(Localization.GetString("ClientConnected"), Localization.GetAndFormat("ClientIpInfo", clientIp), ToolTipIcon.Info);
					CloseNotifyDialForm();
					break;
			}
		}

		/// <summary>
		/// Marshalled like the other handlers. InstrumentQueried shows a balloon and closes the
		/// dial prompt; WaitingForUser and UserCalled open it only when a phone number is set.
		/// </summary>
		private void Manager_ServerCallbackSuccess(object sender, ServerCallbackEventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<ServerCallbackEventArgs>(Manager_ServerCallbackSuccess), new[] { sender, e });
				return;
			}

			switch (e.Type)
			{
				case ResultType.InstrumentQueried:
					ShowBalloonTip(Localization.GetString("RemoteServerQueriedByInstTitle"), Localization.GetString("RemoteServerQueriedByInstMessage"), ToolTipIcon.Info);
					break;
			}
			
			if (e.Type == ResultType.WaitingForUser || e.Type == ResultType.UserCalled)
			{
				if ( !string.IsNullOrEmpty(_config.SelectedInstrument.PhoneNumber))
				{
					TellUserToDialModem();
				}
			}
			else if (e.Type == ResultType.InstrumentQueried)
			{
				CloseNotifyDialForm();
			}
		}

		/// <summary>
		/// Opens the dial prompt or brings back the open one, owned by this form so it stays with
		/// it.
		/// </summary>
		private void TellUserToDialModem()
		{
			// An open prompt is reused; one that is closed or disposed is replaced, and the new
			// one gets the FormClosed hook that resets the field.
			if (_userShouldCallTheModemNow == null || _userShouldCallTheModemNow.IsDisposed)
			{
				_userShouldCallTheModemNow = new UserPhoneCallNotifyForm(_manager.ServerNotifier.Config.SelectedInstrument.PhoneNumber);
				_userShouldCallTheModemNow.FormClosed += _userShouldCallTheModemNow_FormClosed;
			}
			_userShouldCallTheModemNow.Owner = this;
			_userShouldCallTheModemNow.Show();
		}

		/// <summary>
		/// Closing raises FormClosed, which unhooks the handler and sets the field to null.
		/// </summary>
		private void CloseNotifyDialForm()
		{
			if (_userShouldCallTheModemNow == null || _userShouldCallTheModemNow.IsDisposed)
			{
				return;
			}
			_userShouldCallTheModemNow.Close();
		}
		
		/// <summary>
		/// Unhooks itself so the closed prompt holds no reference back to this form.
		/// </summary>
		void _userShouldCallTheModemNow_FormClosed(object sender, FormClosedEventArgs e)
		{
			_userShouldCallTheModemNow.FormClosed -= _userShouldCallTheModemNow_FormClosed;
			_userShouldCallTheModemNow = null;
		}
		
		/// <summary>
		/// A user close while the port is listening or communicating only hides the form to the
		/// tray, so the link stays up. The tray menu's Close sets _allowClosing, and that close
		/// tears everything down, the tunnel too. Any other close reason, such as Windows shutdown, also tears
		/// down.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Only a user close is intercepted; it hides the form while the port listens or has a
			// client. The tray Close and system closes fall through to teardown.
			if (e.CloseReason == CloseReason.UserClosing && Connected && !_allowClosing)
			{
				e.Cancel = true;
				Hide();
				ShowBalloonTip(Localization.GetSocketConnectionStatusTitle(_manager.Manager.LinkActive), 
				               Localization.GetString("SocketInfoMinimizedToTray"), ToolTipIcon.Info);
			}
			else
			{
				// Teardown order: bindings are cleared first so no bound control is updated while
				// the tray icon and manager are disposed. The handlers are detached before an open
				// port is closed: a closing the user asked for is no failure to report.
				ClearBindings();
				_trayIcon.Visible = false;
				_trayIcon.Dispose();
				DetachHandlers();
				// The port is closed only when it is Listening or Connected; in any other state it
				// is not closed.
				if (Connected)
				{
					_manager.Manager.Close();
				}
				_manager.Dispose();
				_plinkManager.ConnectedEvent -= _plinkManager_ConnectedEvent;
				_plinkManager.DisconnectedEvent -= _plinkManager_DisconnectedEvent;
				_plinkManager.TryKillPlink();
			}
		}

		/// <summary>
		/// Calling this twice is harmless: the second call loops over an empty list.
		/// </summary>
		public void ClearBindings()
		{
			foreach (var butttonBinding in _bindings)
			{
				butttonBinding.Clear();
			}
			_bindings.Clear();
		}

		/// <summary>
		/// The computer, instrument, port and reconnector are always bound. Each BindingInfo names
		/// a source property, a target property and, where given, a converter from source value to
		/// target value. The same BindingInfo objects are reused across several sources.
		/// </summary>
		private void BindControls()
		{
			lblCompSwVersion.Text = Localization.ApplicationShortName + " " + Localization.ApplicationShortVersion;

			// Two color converters: bindingStatus uses the full projection, and bindingStatusCon
			// uses the colors meant for the instrument connection lines.
			var bindingStatus = new BindingInfo<NetworkStatus, Color>(
				"Status", 
				"ForeColor",
				GetColorFromStatus);
			var bindingStatusCon = new BindingInfo<NetworkStatus, Color>(
				"Status", 
				"ForeColor",
				GetColorFromConnStatus);
			var bindingStatusImage = new BindingInfo<NetworkStatus, Image>(
				"Status", 
				"BackgroundImage",
				GetImageFromStatus);
			var bindingStatusLabel = new BindingInfo<NetworkStatus, string>(
				"Status", 
				"Text",
				GetStatusLabelFromStatus);
			var bindingStatusButton = new TextBoxBindingInfo<NetworkStatus>(
				"Status",
				GetButtonTextFromStatus);
			// The port box's Enabled state follows the computer status through
			// GetPortTbEnableFromStatus.
			var bindingPortEnabled = new BindingInfo<NetworkStatus, bool>(
				"Status",
				"Enabled",
				GetPortTbEnableFromStatus);
			// Two-way: text typed into portTb is written back to the manager's Port through
			// TxtToInt when the box validates, and Port is shown through IntToTxt.
			var bindingPortText = new TextBoxBindingInfo<int>(
				"Port",
				IntToTxt,
				TxtToInt,
				DataSourceUpdateMode.OnValidation);
			var bindingIcon = new BindingInfo<NetworkStatus, Icon>(
				"Status",
				"Icon",
				GetIconFromStatus);
			var bindingIp = new TextBoxBindingInfo<string>(
				"IP",
				FormatIpLabel);
			var bindingMsg = new TextBoxBindingInfo<string>(
				"Message");
			// One target gets two bindings: the retry flag drives Visible, and the seconds left
			// drive Text, as in the reconnector's binding below.
			var bindingRetryMess = new CompositeBindingInfo(
				new BindingInfo<bool, bool>("AutoRetrying", "Visible"),
				new BindingInfo<int, string>("AutoRetryingSeconds", "Text", GetRetryText));
			var bindingManagerRetryMess = new CompositeBindingInfo(
				new BindingInfo<bool, bool>("Retrying", "Visible"), 
				new BindingInfo<int, string>("SecondsRemaining", "Text", GetRetryText));

			// Each To picks target controls and the following Using applies one binding to them.
			// lblCompStatus gets its color from the status and its text from the message.
			_bindings.AddRange(new[] {
				BindingHelper.Bind(_manager.InstrumentToServer)
					.To(instServerStatusLineA, instServerStatusLineB, instServerStatusLabel)
					.Using(bindingStatus)
					.To(instServerStatusImage)
					.Using(bindingStatusImage)
					.To(instServerStatusLabel)
					.Using(bindingStatusLabel),
				BindingHelper.Bind(_manager.Instrument)
					.To(line1, line2, line3, line4, line5)
					.Using(bindingStatusCon),
				BindingHelper.Bind(_manager.Instrument)
					.To(new SyncBindingTarget(_trayIcon))
					.Using(bindingIcon)
					.To(lblInstIp)
					.Using(bindingIp)
					.To(lblInstStatus)
					.Using(bindingMsg),
				BindingHelper.Bind(_manager.Computer)
					.To(lblCompStatus)
					.Using(bindingStatus)
					.To(lblCompIp)
					.Using(bindingIp)
					.To(lblCompStatus)
					.Using(bindingMsg)
					.To(btnConnect)
					.Using(bindingStatusButton)
					.To(portTb)
					.Using(bindingPortEnabled),
				BindingHelper.Bind(_manager.Manager)
					.To(portTb)
					.Using(bindingPortText),
				BindingHelper.Bind(_reconnector)
					.To(lblManagerAutoRetrying)
					.Using(bindingManagerRetryMess),
				BindingHelper.Bind(_manager.ServerNotifier.Config.SelectedInstrument)
					.To(lblInstSerial)
					.Using(new TextBoxBindingInfo<string>("SerialNumber", GetSerialNumberText))
					.To(lblInstPhone)
					.Using(new TextBoxBindingInfo<string>("PhoneNumber", GetPhoneNumberText)) });
			
			// The condition reduces to "not laptopPlink, or the tunnel is connected"; without a
			// tunnel SetLines paints these parts instead.
			if (_config.ConnectionType != ConnectionType.laptopPlink || 
				(_config.ConnectionType == ConnectionType.laptopPlink && _plinkManager.IsConnected))
			{
				// SetLines may have left a foreground Image; clearing it lets the bound
				// BackgroundImage show.
				serverStatusImage.Image = null;
				routerStatusImage.Image = null;
				_bindings.AddRange(new[] {
					BindingHelper.Bind(_manager.Server)
						.To(serverStatusLineA, serverStatusLineB, serverStatusLabel, lblServerStatus)
						.Using(bindingStatus)
						.To(serverStatusImage)
						.Using(bindingStatusImage)
						.To(serverStatusLabel)
						.Using(bindingStatusLabel)
						.To(lblServerStatus)
						.Using(bindingMsg)
						.To(lblServerRetrying)
						.Using(bindingRetryMess),
					BindingHelper.Bind(_manager.Router)
						.To(routerStatusLine, routerStatusLabel)
						.Using(bindingStatus)
						.To(routerStatusImage)
						.Using(bindingStatusImage)
						.To(routerStatusLabel)
						.Using(bindingStatusLabel)
						.To(lblRouterIp)
						.Using(bindingIp)
						.To(lblRouterStatus)
						.Using(bindingMsg) });
			}
		}

		/// <summary>
		/// Parsed values outside 0 to 65535 become 0: "8080" gives 8080, and "70000" gives 0.
		/// </summary>
		private int TxtToInt(string txt)
		{
			int port = Utility.ToInt32(txt);
			if (port >= 0 && port <= ushort.MaxValue)
			{
				return port;
			}
			return 0;
		}

		/// <summary>
		/// Text for the port box, for example 8080 shown as "8080".
		/// </summary>
		private string IntToTxt(int port)
		{
			return "" + port;
		}

		/// <summary>
		/// Maps a status to color, image, tray icon, label and button text. Success and Waiting
		/// both offer Disconnect, and Error and any other value offer Connect. A new projection is
		/// built on each call, and each getter below takes one field of it.
		/// </summary>
		private IStatusProjection GetStatusProjection (NetworkStatus state)
		{
			switch (state)
			{
				case NetworkStatus.Success:
					return new StatusProjection(Color.FromArgb(142, 176, 42), Images.Success, OnlineIcon, Localization.GetString("RemoteStatusConnected"), Localization.GetString("ButtonCommandDisconnect"));
				case NetworkStatus.Error:
					return new StatusProjection(Color.DarkRed, Images.Error1, ErrorIcon, Localization.GetString("RemoteStatusError"), Localization.GetString("ButtonCommandConnect"));	
				case NetworkStatus.Waiting:
					return new StatusProjection(Color.Orange, Images.Question, WaitingIcon, Localization.GetString("RemoteStatusWaiting"), Localization.GetString("ButtonCommandDisconnect"));
				default:
					return new StatusProjection(Color.LightGray, Images.QuestionDisabled, OfflineIcon, Localization.GetString("RemoteStatusUnknown"), Localization.GetString("ButtonCommandConnect"));	
			}
		}
		/// <summary>
		/// Only the color is filled in; the other fields are null because the instrument line
		/// binding reads nothing else.
		/// </summary>
		private IStatusProjection GetStatusConnProjection (NetworkStatus state)
		{
			switch (state)
			{
				case NetworkStatus.Success:
					return new StatusProjection(Color.Green, null, null, null, null);
				case NetworkStatus.Error:
					return new StatusProjection(Color.FromArgb(123, 0, 0), null, null, null, null);	
				case NetworkStatus.Waiting:
					return new StatusProjection(Color.DarkOrange, null, null, null, null);
				default:
					return new StatusProjection(Color.LightGray, null, null, null, null);	
			}
		}
		/// <summary>
		/// Enabled only when the status is the enum's zero value and the mode is not laptopPlink.
		/// </summary>
		private bool GetPortTbEnableFromStatus(NetworkStatus status)
		{
			return status == 0 && _config.ConnectionType != ConnectionType.laptopPlink;
		}

		private string GetButtonTextFromStatus(NetworkStatus status)
		{
			return GetStatusProjection(status).ButtonText;
		}

		private string GetRetryText(int secondsRemaining)
		{
			return Localization.GetAndFormat("RetryingInNSeconds", secondsRemaining.ToString());
		}

		private string GetSerialNumberText(string serial)
		{
			return Localization.GetString("SerialNumber") + ": " + serial;
		}

		private string GetPhoneNumberText(string phone)
		{
			return Localization.GetString("PhoneNumber") + ": " + phone;
		}

		/// <summary>
		/// A null or empty address shows the not-available text after the label.
		/// </summary>
		private string FormatIpLabel(string ip)
		{
			return Localization.GetString("IpAddress") + ": " + (String.IsNullOrEmpty(ip) ? Localization.NotAvailable : ip);
		}

		private string GetStatusLabelFromStatus(NetworkStatus state)
		{
			return GetStatusProjection(state).StatusLabel;
		}

		private Image GetImageFromStatus(NetworkStatus state)
		{
			return GetStatusProjection(state).Image;
		}

		private Icon GetIconFromStatus(NetworkStatus state)
		{
			return GetStatusProjection(state).Icon;
		}

		private Color GetColorFromStatus(NetworkStatus state)
		{
			return GetStatusProjection(state).Color;
		}
		private Color GetColorFromConnStatus(NetworkStatus state)
		{
			return GetStatusConnProjection(state).Color;
		}

		/// <summary>
		/// user32 imports, used only by RefreshTrayArea.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
		[DllImport("user32.dll")]
		public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
		/// <summary>
		/// Sequential layout in the order left, top, right, bottom, the order GetClientRect fills.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}
		[DllImport("user32.dll")]
		public static extern Boolean GetClientRect(IntPtr hWnd, out RECT lpRect);
		[DllImport("user32.dll")]
		public static extern IntPtr SendMessage(IntPtr hWnd, UInt32 msg, Int32 wParam, Int32 lParam);

		/// <summary>
		/// Clears stale icons from the taskbar notification area before a balloon is shown. Moving
		/// the mouse over a tray icon makes the shell drop icons whose owning process has exited.
		/// The toolbar is looked up by its window title; if that title is not found, the promoted
		/// area and the overflow window are swept instead. Only Windows has that shell (and user32).
		/// </summary>
		public void RefreshTrayArea() {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            IntPtr systemTrayContainerHandle = FindWindow("Shell_TrayWnd", null);
            IntPtr systemTrayHandle = FindWindowEx(FindWindowEx(systemTrayContainerHandle, IntPtr.Zero, "TrayNotifyWnd", null), IntPtr.Zero, "SysPager", null);
            IntPtr handle = FindWindowEx(systemTrayHandle, IntPtr.Zero, "ToolbarWindow32", "Notification Area");
            if (handle == IntPtr.Zero)
            {
                handle = FindWindowEx(systemTrayHandle, IntPtr.Zero, "ToolbarWindow32", "User Promoted Notification Area");
                IntPtr handle2=FindWindowEx(FindWindow("NotifyIconOverflowWindow", null), IntPtr.Zero, "ToolbarWindow32","Overflow Notification Area");
                RefreshTrayArea(handle2); 
            }
            RefreshTrayArea(handle);
        }
        /// <summary>
        /// Client coordinates start at 0, so right and bottom are the width and height. Each point
        /// on a 5-pixel grid gets a message whose lParam packs y in the high 16 bits and x in the
        /// low 16 bits. For example, x=10 and y=15 give (15 &lt;&lt; 16) + 10 = 983050, and a 100
        /// by 40 area gets 20 × 8 = 160 messages.
        /// </summary>
        private static void RefreshTrayArea(IntPtr windowHandle) {
            RECT rect;
            GetClientRect(windowHandle, out rect);
            for (var x = 0; x < rect.right; x += 5)
                for (var y = 0; y < rect.bottom; y += 5)
                    SendMessage(windowHandle, 0x0200, 0, (y << 16) + x);
        }

		/// <summary>
		/// Callable from any thread: off the UI thread it queues itself with BeginInvoke and
		/// returns at once. The message is logged before it is shown.
		/// </summary>
		public void ShowBalloonTip(string title, string message, ToolTipIcon icon)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action<string, string, ToolTipIcon>(ShowBalloonTip), new object[]{title, message, icon});
				return;
			}
            Log.WriteLine(this, "Showing message: (", icon.ToString(), ") ", title, ", ", message);
            this.RefreshTrayArea();
            // NotifyIcon takes the timeout in milliseconds.
            _trayIcon.ShowBalloonTip(10000, title, message, icon);
        }

		private void trayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ShowForm();
		}
		
		/// <summary>
		/// Restores a minimized or hidden form and brings it to the front.
		/// </summary>
		public void ShowForm()
		{
			this.WindowState = FormWindowState.Normal;
			this.ShowInTaskbar = true;
			this.Show();
			this.Activate();
		}

		/// <summary>
		/// Minimizes and removes the form from the taskbar, but does not hide it.
		/// </summary>
		public void HideForm()
		{
			this.ShowInTaskbar = false;
			if (this.WindowState != FormWindowState.Minimized)
			{
				this.WindowState = FormWindowState.Minimized;
			}
		}

		private void showStatusToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowForm();
		}

		/// <summary>
		/// The flag must be set before Close, because OnFormClosing reads it.
		/// </summary>
		private void closeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_allowClosing = true;
			Close();
		}

		/// <summary>
		/// True while the port listens or has a client; OnFormClosing and btnConnect_Click choose
		/// between keeping and closing the port by this.
		/// </summary>
		public bool Connected
		{
			get
			{
				return _manager.Manager.State == TcpManagerState.Listening || _manager.Manager.State == TcpManagerState.Connected;
			}
		}

		/// <summary>
		/// In laptopPlink mode the button starts or stops the tunnel; otherwise it opens or closes
		/// the port directly.
		/// </summary>
		private void btnConnect_Click(object sender, EventArgs e)
		{
			if (_manager == null)
			{
				return;
			}
			if (_config.ConnectionType == ConnectionType.laptopPlink)
			{
				if (!_plinkManager.IsConnected)
				{
					// Bindings are dropped so SetLines can paint the tunnel's progress. The button
					// stays disabled until the Connected or Disconnected event enables it.
					ClearBindings();
					btnConnect.Enabled = false;
					_plinkManager.Start();
				}
				else
				{
					CloseOnRequest();
					_plinkManager.TryKillPlink();
				}
			}
			else
			{
				if (!Connected)
				{
					_manager.Manager.OpenAsync();
				}
				else
				{
					CloseOnRequest();
				}
			}
		}

		/// <summary>
		/// Closes the port at the user's request. Its Closed state change is no failure, so the
		/// handlers are off while it is raised; the dial prompt is dismissed.
		/// </summary>
		private void CloseOnRequest()
		{
			DetachHandlers();
			_manager.Manager.Close();
			AttachHandlers();
			CloseNotifyDialForm();
		}

		/// <summary>
		/// The catch keeps a failure while disposing the reconnector or manager from stopping the
		/// rest of disposal.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				try
				{
					_reconnector.Dispose();
					_manager.Dispose();
				}
				catch { /* ignore */}
				// An open dial prompt is closed together with this form.
				if (_userShouldCallTheModemNow != null)
				{
					_userShouldCallTheModemNow.Close();
				}
			}
			// The container owns the tray icon and its context menu, so this disposes them too.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout: controls are created, given localized resources and added to panel1
		/// between SuspendLayout and ResumeLayout. Their initial gray lines and disabled question
		/// images match the projection for an unknown status. The button, tray double-click and
		/// menu item events are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoteConnectionForm));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblCompSwVersion = new System.Windows.Forms.Label();
			this.lblCompIp = new System.Windows.Forms.Label();
			this.lblCompStatus = new System.Windows.Forms.Label();
			this.instServerStatusLineA = new Elsalix.PowerView.Controls.Line();
			this.serverStatusLineA = new Elsalix.PowerView.Controls.Line();
			this.instServerStatusLineB = new Elsalix.PowerView.Controls.Line();
			this.serverStatusLineB = new Elsalix.PowerView.Controls.Line();
			this.routerStatusLine = new Elsalix.PowerView.Controls.Line();
			this.routerStatusLabel = new System.Windows.Forms.Label();
			this.serverStatusLabel = new System.Windows.Forms.Label();
			this.instServerStatusLabel = new System.Windows.Forms.Label();
			this.lblRouterIp = new System.Windows.Forms.Label();
			this.lblRouterStatus = new System.Windows.Forms.Label();
			this.lblInstIp = new System.Windows.Forms.Label();
			this.lblInstStatus = new System.Windows.Forms.Label();
			this.lblServerStatus = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.routerStatusImage = new System.Windows.Forms.PictureBox();
			this.line5 = new Elsalix.PowerView.Controls.Line();
			this.line4 = new Elsalix.PowerView.Controls.Line();
			this.line1 = new Elsalix.PowerView.Controls.Line();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.instServerStatusImage = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.serverStatusImage = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.label7 = new System.Windows.Forms.Label();
			this.portTb = new System.Windows.Forms.TextBox();
			this.btnConnect = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblManagerAutoRetrying = new System.Windows.Forms.Label();
			this.lblServerRetrying = new System.Windows.Forms.Label();
			this.lblInstPhone = new System.Windows.Forms.Label();
			this.lblInstSerial = new System.Windows.Forms.Label();
			this.line3 = new Elsalix.PowerView.Controls.Line();
			this.line2 = new Elsalix.PowerView.Controls.Line();
			this.label5 = new System.Windows.Forms.Label();
			this._trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this._mainContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.showStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.label6 = new System.Windows.Forms.Label();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.routerStatusImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.instServerStatusImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.serverStatusImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this._mainContextMenu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Name = "label3";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Name = "label4";
			// 
			// lblCompSwVersion
			// 
			this.lblCompSwVersion.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblCompSwVersion, "lblCompSwVersion");
			this.lblCompSwVersion.Name = "lblCompSwVersion";
			// 
			// lblCompIp
			// 
			this.lblCompIp.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblCompIp, "lblCompIp");
			this.lblCompIp.Name = "lblCompIp";
			// 
			// lblCompStatus
			// 
			this.lblCompStatus.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblCompStatus, "lblCompStatus");
			this.lblCompStatus.Name = "lblCompStatus";
			// 
			// instServerStatusLineA
			// 
			resources.ApplyResources(this.instServerStatusLineA, "instServerStatusLineA");
			this.instServerStatusLineA.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.instServerStatusLineA.ForeColor = System.Drawing.Color.LightGray;
			this.instServerStatusLineA.Name = "instServerStatusLineA";
			this.instServerStatusLineA.Orientation = System.Windows.Forms.Orientation.Vertical;
			// 
			// serverStatusLineA
			// 
			this.serverStatusLineA.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.serverStatusLineA.ForeColor = System.Drawing.Color.LightGray;
			resources.ApplyResources(this.serverStatusLineA, "serverStatusLineA");
			this.serverStatusLineA.Name = "serverStatusLineA";
			this.serverStatusLineA.Orientation = System.Windows.Forms.Orientation.Vertical;
			// 
			// instServerStatusLineB
			// 
			resources.ApplyResources(this.instServerStatusLineB, "instServerStatusLineB");
			this.instServerStatusLineB.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.instServerStatusLineB.ForeColor = System.Drawing.Color.LightGray;
			this.instServerStatusLineB.Name = "instServerStatusLineB";
			// 
			// serverStatusLineB
			// 
			resources.ApplyResources(this.serverStatusLineB, "serverStatusLineB");
			this.serverStatusLineB.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.serverStatusLineB.ForeColor = System.Drawing.Color.LightGray;
			this.serverStatusLineB.Name = "serverStatusLineB";
			// 
			// routerStatusLine
			// 
			this.routerStatusLine.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.routerStatusLine.ForeColor = System.Drawing.Color.LightGray;
			resources.ApplyResources(this.routerStatusLine, "routerStatusLine");
			this.routerStatusLine.Name = "routerStatusLine";
			// 
			// routerStatusLabel
			// 
			this.routerStatusLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.routerStatusLabel, "routerStatusLabel");
			this.routerStatusLabel.ForeColor = System.Drawing.Color.Silver;
			this.routerStatusLabel.Name = "routerStatusLabel";
			// 
			// serverStatusLabel
			// 
			this.serverStatusLabel.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.serverStatusLabel, "serverStatusLabel");
			this.serverStatusLabel.ForeColor = System.Drawing.Color.Silver;
			this.serverStatusLabel.Name = "serverStatusLabel";
			// 
			// instServerStatusLabel
			// 
			resources.ApplyResources(this.instServerStatusLabel, "instServerStatusLabel");
			this.instServerStatusLabel.BackColor = System.Drawing.Color.Transparent;
			this.instServerStatusLabel.ForeColor = System.Drawing.Color.Silver;
			this.instServerStatusLabel.Name = "instServerStatusLabel";
			// 
			// lblRouterIp
			// 
			this.lblRouterIp.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblRouterIp, "lblRouterIp");
			this.lblRouterIp.Name = "lblRouterIp";
			// 
			// lblRouterStatus
			// 
			this.lblRouterStatus.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblRouterStatus, "lblRouterStatus");
			this.lblRouterStatus.Name = "lblRouterStatus";
			// 
			// lblInstIp
			// 
			resources.ApplyResources(this.lblInstIp, "lblInstIp");
			this.lblInstIp.BackColor = System.Drawing.Color.Transparent;
			this.lblInstIp.Name = "lblInstIp";
			// 
			// lblInstStatus
			// 
			resources.ApplyResources(this.lblInstStatus, "lblInstStatus");
			this.lblInstStatus.BackColor = System.Drawing.Color.Transparent;
			this.lblInstStatus.Name = "lblInstStatus";
			// 
			// lblServerStatus
			// 
			resources.ApplyResources(this.lblServerStatus, "lblServerStatus");
			this.lblServerStatus.BackColor = System.Drawing.Color.Transparent;
			this.lblServerStatus.Name = "lblServerStatus";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackColor = System.Drawing.Color.AliceBlue;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.routerStatusImage);
			this.panel1.Controls.Add(this.routerStatusLine);
			this.panel1.Controls.Add(this.line5);
			this.panel1.Controls.Add(this.serverStatusLineA);
			this.panel1.Controls.Add(this.line4);
			this.panel1.Controls.Add(this.line1);
			this.panel1.Controls.Add(this.instServerStatusLineA);
			this.panel1.Controls.Add(this.pictureBox4);
			this.panel1.Controls.Add(this.instServerStatusImage);
			this.panel1.Controls.Add(this.pictureBox3);
			this.panel1.Controls.Add(this.serverStatusImage);
			this.panel1.Controls.Add(this.pictureBox2);
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.portTb);
			this.panel1.Controls.Add(this.btnConnect);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.lblCompSwVersion);
			this.panel1.Controls.Add(this.lblCompIp);
			this.panel1.Controls.Add(this.lblCompStatus);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.lblManagerAutoRetrying);
			this.panel1.Controls.Add(this.lblServerRetrying);
			this.panel1.Controls.Add(this.lblServerStatus);
			this.panel1.Controls.Add(this.lblInstPhone);
			this.panel1.Controls.Add(this.lblInstSerial);
			this.panel1.Controls.Add(this.lblInstStatus);
			this.panel1.Controls.Add(this.lblInstIp);
			this.panel1.Controls.Add(this.lblRouterStatus);
			this.panel1.Controls.Add(this.lblRouterIp);
			this.panel1.Controls.Add(this.instServerStatusLabel);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.routerStatusLabel);
			this.panel1.Controls.Add(this.serverStatusLabel);
			this.panel1.Controls.Add(this.line3);
			this.panel1.Controls.Add(this.serverStatusLineB);
			this.panel1.Controls.Add(this.line2);
			this.panel1.Controls.Add(this.instServerStatusLineB);
			this.panel1.Name = "panel1";
			// 
			// routerStatusImage
			// 
			this.routerStatusImage.BackColor = System.Drawing.Color.Transparent;
			this.routerStatusImage.BackgroundImage = global::Elsalix.PowerView.RemoteConnection.Images.QuestionDisabled;
			resources.ApplyResources(this.routerStatusImage, "routerStatusImage");
			this.routerStatusImage.Name = "routerStatusImage";
			this.routerStatusImage.TabStop = false;
			// 
			// line5
			// 
			this.line5.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.line5.ForeColor = System.Drawing.Color.LightGray;
			resources.ApplyResources(this.line5, "line5");
			this.line5.Name = "line5";
			// 
			// line4
			// 
			this.line4.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.line4.ForeColor = System.Drawing.Color.LightGray;
			resources.ApplyResources(this.line4, "line4");
			this.line4.Name = "line4";
			this.line4.Orientation = System.Windows.Forms.Orientation.Vertical;
			// 
			// line1
			// 
			resources.ApplyResources(this.line1, "line1");
			this.line1.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.line1.ForeColor = System.Drawing.Color.LightGray;
			this.line1.Name = "line1";
			this.line1.Orientation = System.Windows.Forms.Orientation.Vertical;
			// 
			// pictureBox4
			// 
			resources.ApplyResources(this.pictureBox4, "pictureBox4");
			this.pictureBox4.BackgroundImage = global::Elsalix.PowerView.RemoteConnection.Images.MI28921;
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.TabStop = false;
			// 
			// instServerStatusImage
			// 
			resources.ApplyResources(this.instServerStatusImage, "instServerStatusImage");
			this.instServerStatusImage.BackColor = System.Drawing.Color.Transparent;
			this.instServerStatusImage.BackgroundImage = global::Elsalix.PowerView.RemoteConnection.Images.QuestionDisabled;
			this.instServerStatusImage.Name = "instServerStatusImage";
			this.instServerStatusImage.TabStop = false;
			// 
			// pictureBox3
			// 
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.BackgroundImage = global::Elsalix.PowerView.RemoteConnection.Images.NetworkServer;
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			// 
			// serverStatusImage
			// 
			this.serverStatusImage.BackColor = System.Drawing.Color.Transparent;
			this.serverStatusImage.BackgroundImage = global::Elsalix.PowerView.RemoteConnection.Images.QuestionDisabled;
			resources.ApplyResources(this.serverStatusImage, "serverStatusImage");
			this.serverStatusImage.Name = "serverStatusImage";
			this.serverStatusImage.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackgroundImage = global::Elsalix.PowerView.RemoteConnection.Images.NetworkRouter;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// portTb
			// 
			resources.ApplyResources(this.portTb, "portTb");
			this.portTb.Name = "portTb";
			// 
			// btnConnect
			// 
			resources.ApplyResources(this.btnConnect, "btnConnect");
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.UseVisualStyleBackColor = true;
			this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImage = global::Elsalix.PowerView.RemoteConnection.Images.NetworkComputer;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// lblManagerAutoRetrying
			// 
			resources.ApplyResources(this.lblManagerAutoRetrying, "lblManagerAutoRetrying");
			this.lblManagerAutoRetrying.BackColor = System.Drawing.Color.Transparent;
			this.lblManagerAutoRetrying.ForeColor = System.Drawing.Color.DarkRed;
			this.lblManagerAutoRetrying.Name = "lblManagerAutoRetrying";
			// 
			// lblServerRetrying
			// 
			resources.ApplyResources(this.lblServerRetrying, "lblServerRetrying");
			this.lblServerRetrying.BackColor = System.Drawing.Color.Transparent;
			this.lblServerRetrying.Name = "lblServerRetrying";
			// 
			// lblInstPhone
			// 
			resources.ApplyResources(this.lblInstPhone, "lblInstPhone");
			this.lblInstPhone.BackColor = System.Drawing.Color.Transparent;
			this.lblInstPhone.Name = "lblInstPhone";
			// 
			// lblInstSerial
			// 
			resources.ApplyResources(this.lblInstSerial, "lblInstSerial");
			this.lblInstSerial.BackColor = System.Drawing.Color.Transparent;
			this.lblInstSerial.Name = "lblInstSerial";
			// 
			// line3
			// 
			resources.ApplyResources(this.line3, "line3");
			this.line3.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.line3.ForeColor = System.Drawing.Color.LightGray;
			this.line3.Name = "line3";
			// 
			// line2
			// 
			resources.ApplyResources(this.line2, "line2");
			this.line2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			this.line2.ForeColor = System.Drawing.Color.LightGray;
			this.line2.Name = "line2";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Name = "label5";
			// 
			// _trayIcon
			// 
			resources.ApplyResources(this._trayIcon, "_trayIcon");
			this._trayIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.trayIcon_MouseDoubleClick);
			// 
			// _mainContextMenu
			// 
			this._mainContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showStatusToolStripMenuItem,
            this.toolStripMenuItem1,
            this.closeToolStripMenuItem});
			this._mainContextMenu.Name = "contextMenuStrip1";
			resources.ApplyResources(this._mainContextMenu, "_mainContextMenu");
			// 
			// showStatusToolStripMenuItem
			// 
			resources.ApplyResources(this.showStatusToolStripMenuItem, "showStatusToolStripMenuItem");
			this.showStatusToolStripMenuItem.Name = "showStatusToolStripMenuItem";
			this.showStatusToolStripMenuItem.Click += new System.EventHandler(this.showStatusToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
			this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Name = "label6";
			// 
			// pictureBox5
			// 
			this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox5.BackgroundImage = global::Elsalix.PowerView.RemoteConnection.Images.Network;
			resources.ApplyResources(this.pictureBox5, "pictureBox5");
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.TabStop = false;
			// 
			// RemoteConnectionForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pictureBox5);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label6);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "RemoteConnectionForm";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.routerStatusImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.instServerStatusImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.serverStatusImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this._mainContextMenu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
