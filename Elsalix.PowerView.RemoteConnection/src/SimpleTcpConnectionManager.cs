/*
 * Listens for TCP connections on a configured port and turns the progress of each client session
 * into state, events and property-change notices. Open can first ask the router for a UPnP port
 * mapping, then binds and listens. Each accepted socket is kept in the worker list and handed to a
 * new ClientConnectionParser, which replaces the previous parser. The parser's state changes drive
 * State, LinkActive, KeyMismatch and the callback and connection events, and its data is passed on
 * through DataReceived. One lock guards the server, client and worker sockets and the parser,
 * because accept callbacks run on other threads; Close tears all of them down inside that lock.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.Connections;

using TcpManagerState = Elsalix.PowerView.Connections.TcpManagerState;
using ClientConnectionParser = Elsalix.PowerView.Connections.ClientConnectionParser;


namespace Elsalix.PowerView.RemoteConnection
{
	public class SimpleTcpConnectionManager : Elsalix.PowerView.Connections.ITcpConnectionManager, IDisposable, INotifyPropertyChanged
	{
		private Elsalix.PowerView.Connections.TcpManagerState _state;
		/// <summary>
		/// Mirrors Options.SocketPort and is copied from it at construction.
		/// </summary>
		private int _port;
		private bool _routerSupportsUPnP;
		/// <summary>
		/// Set to true by any server-callback result and set back to false by Close.
		/// </summary>
		private bool _portForwardedSuccessfully;
		private Elsalix.PowerView.Connections.SocketInfo _serverSocket;
		private Elsalix.PowerView.Connections.SocketInfo _clientSocket;
		private Elsalix.PowerView.Connections.ClientConnectionParser _clientParser;
		/// <summary>
		/// True while Open runs, so Close can wait for it to finish.
		/// </summary>
		private volatile bool _opening;
		private Elsalix.PowerView.Connections.ResultType _lastServerCallbackResult;

		private readonly object _lock				= new object();
		/// <summary>
		/// Every accepted connection; only the newest one has a parser. Close closes and clears all
		/// of them.
		/// </summary>
		private readonly List<Elsalix.PowerView.Connections.SocketInfo> _workerSockets	= new List<Elsalix.PowerView.Connections.SocketInfo>();
		/// <summary>
		/// Returned by ToString; it takes the first four characters of a new Guid.
		/// </summary>
		private readonly string _id				= "SimpleTcpCnManager[" + Guid.NewGuid().ToString().Substring(0,4) + "]";


		/// <summary>
		/// Copies the port without raising a change, then subscribes so that later SocketPort edits
		/// in the options reach Port.
		/// </summary>
		public SimpleTcpConnectionManager(IRemoteServerConfiguration options)
		{
			Options = options;
			_port = Options.SocketPort;
			Options.PropertyChanged += new PropertyChangedEventHandler(_options_PropertyChanged);
		}

		/// <summary>
		/// Keeps Port in step with the options. For example, if the options change to 5001, Port
		/// becomes 5001 and rebinds when active. Options.SocketPort already equals 5001, so the
		/// setter writes nothing back and the round trip ends.
		/// </summary>
		private void _options_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(e.PropertyName == "SocketPort") {
				Port = Options.SocketPort;
			}
		}

		protected IRemoteServerConfiguration Options { get; }



		public virtual Elsalix.PowerView.Connections.TcpManagerState State
		{
			get { return _state;  }
			private set {
				// LinkActive derives from State, so both notices are raised, and only when the
				// value actually changes.
				if(_state != value) {
					_state = value;
					OnPropertyChanged("State");
					OnPropertyChanged("LinkActive");
				}
			}
		}
		
		public int Port
		{
			get { return _port;  }
			// On a real change the setter logs, notifies and rebinds if listening or connected; a
			// bind error there reaches the caller. Either way Options is updated only when it
			// differs.
			set {
				if(_port != value) {
					Log.WriteLine(this, "Port changed to ",  value.ToString());
					
					_port = value;
					OnPropertyChanged("Port");
					
					
					if(LinkActive) {
						CreateSocket();
					}
				}
				
				if(Options.SocketPort != value) {
					Options.SocketPort = value;
				}
			}
		}

		public bool RouterSupportsUPnP
		{
			get { return _routerSupportsUPnP; }
			private set {
				if(_routerSupportsUPnP != value) {
					_routerSupportsUPnP = value;

					OnPropertyChanged("RouterSupportsUPnP");
				}
			}
		}

		public bool PortForwardedSuccessfully
		{
			get { return _portForwardedSuccessfully; }
			private set {
				if(_portForwardedSuccessfully != value) {
					_portForwardedSuccessfully = value;
					
					OnPropertyChanged("PortForwardedSuccessfully");
				}
			}
		}

		public virtual bool LinkActive
		{
			get { return State == TcpManagerState.Listening || State == TcpManagerState.Connected; }
		}



		public virtual void Open()
		{
			_opening = true;
			
			try {
				if(Options.EnableUPnP) {
					// The result records whether the router accepted the mapping, which is named
					// after this machine's host name.
					RouterSupportsUPnP = NatHelper.Instance.StartForwarding("PowerView_" + Dns.GetHostName(), Options.SocketPort);
				}				
			} catch(Exception ex) {
				Log.WriteException(this,ex);
				
				// A failure turns UPnP off in the options so later Opens skip it, and any partial
				// mapping is removed with errors ignored.
				Options.EnableUPnP = false;
				try {
					NatHelper.Instance.StopForwarding();
				} catch {}
				
				RouterSupportsUPnP = false;
			}			
			

			
			try {
				// Bind or listen errors are not rethrown; the user sees a message box naming the
				// port instead.
				CreateSocket();
			} catch(Exception ex) {
				Log.WriteException(this, ex);
				MessageBox.Show(Localization.GetAndFormat("SocketPortCouldNotOpen", Options.SocketPort.ToString()), Localization.GetString("SocketPortCouldNotOpenTitle"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			} finally {
				_opening = false;
			}
		}

		public void OpenAsync()
		{
			Async.Do(new Dlg(Open));
		}

		public virtual void Close()
		{
			if(_opening)
			{
				// Waits up to 10000 ms for Open to finish, then clears the flag either way.
				Condition.WaitForTrue(delegate { return _opening == false; }, 10000);
				_opening = false;
			}

			lock(_lock) {
				Log.WriteLine(this, "Closing");
			
				// The parser is detached before it is stopped, so its final state changes do not
				// reach this manager during the close.
				if(_clientParser != null) {
					DetachHandlers(_clientParser);
					_clientParser.Stop();
					_clientParser = null;
				}
				
				_workerSockets.ForEach(CloseSocket);
				_workerSockets.Clear();
				
				if(_clientSocket != null) {
					CloseSocket(_clientSocket);
					_clientSocket = null;
				}
				
				// Setting _serverSocket to null makes any accept callback that is still pending
				// return at once.
				if(_serverSocket != null) {
					CloseSocket(_serverSocket);
					_serverSocket = null;
				}
				State = TcpManagerState.Closed;
			}
			
			// Forwarding is removed only if it was requested and the router accepted it, and the
			// removal runs in the background.
			if(Options.EnableUPnP && RouterSupportsUPnP) {
				Async.Do(new Dlg(Elsalix.PowerView.Connections.NatHelper.Instance.StopForwarding));
			}
			PortForwardedSuccessfully = false;
		}

		/// <summary>
		/// Any earlier server socket is closed before a new one is bound to Port on every local
		/// IPv4 interface. Bind errors reach the caller.
		/// </summary>
		private void CreateSocket()
		{
			lock(_lock) {
				if(_serverSocket != null) {
					CloseSocket(_serverSocket);
					_serverSocket = null;
				}
				
				_serverSocket = new SocketInfo(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				_serverSocket.Socket.Bind(new IPEndPoint(IPAddress.Any, Port));
				_serverSocket.Socket.NoDelay = false;
				StartListening(_serverSocket);
			}
		}

		private void StartListening(Elsalix.PowerView.Connections.SocketInfo socketInfo)
		{
			lock(_lock) {
				// Allows a backlog of 4 pending connections. The server socket itself is the
				// accept state, so the callback can tell whether it is still current.
				socketInfo.Socket.Listen(4);
				State = TcpManagerState.Listening;
				// Each new listen clears the last callback result.
				LastServerCallbackResult = Elsalix.PowerView.Connections.ResultType.None;
				socketInfo.Socket.BeginAccept(new AsyncCallback(OnClientConnect), socketInfo);
			}
		}

		/// <summary>
		/// Runs on a socket thread when an accept completes. It returns if the manager was closed.
		/// A completion for a server socket that has since been replaced is ended and closed;
		/// otherwise the new connection is wrapped, recorded and given a parser. Any error sets
		/// ListenError and raises Error.
		/// </summary>
		private void OnClientConnect(IAsyncResult asyn)
		{
			Log.WriteLine(this, "OnClientConnect enter");
			Log.WriteLine(this, "Before lock");

			lock(_lock) {
				try {
					if(_serverSocket == null) {
						Log.WriteLine(this, "_serverSocket == null, exiting");
						return;
					}
					
					SocketInfo socketInfo = asyn.AsyncState as SocketInfo;

					
					if(socketInfo == null) {
						Log.WriteLine(this, "asyn.AsyncState == null, exiting");
						return;
					}
				
					Log.WriteLine(this, "OnClientConnect, ", "srvSocket.ID=", socketInfo.ID);
					
					// The IDs differ when CreateSocket replaced the server socket after this
					// accept began.
					if(_serverSocket.ID != socketInfo.ID) {
						Log.WriteLine(this, "asyn.AsyncState != _serverSocket, closing srvSocket!");
						if(socketInfo.Connected ) {
							Log.WriteLine(this, "it was connected and had to be closed");
							socketInfo.Socket.EndAccept(asyn);
							CloseSocket(socketInfo);
						}
					}
					else
					{
						Log.WriteLine(this, "Accepting incoming socket");
						SocketInfo connectionInfo = new SocketInfo(_serverSocket.Socket.EndAccept(asyn));
						connectionInfo.Socket.ReceiveBufferSize = 8192;
						
						Log.WriteLine(this, "Accepted: ", connectionInfo.ID);
						_workerSockets.Add(connectionInfo);
						WaitForData(connectionInfo);
					}
					
					// A short random tag that pairs the two log lines around BeginAccept.
					string msgId = Guid.NewGuid().ToString().Substring(1,5);
					Log.WriteLine(this, "now calling BeginAccept again, id=", msgId);
					// Accepting is started again on every path that reaches here, so further
					// clients can connect.
					_serverSocket.Socket.BeginAccept(new AsyncCallback(OnClientConnect), _serverSocket);
					Log.WriteLine(this, "after BeginAccept, id=",msgId);
				} catch(Exception ex) {
					State = TcpManagerState.ListenError;
					Log.WriteException(this, "Error in OnClientConnect", ex);
					OnError(ex);
				}
			}
			
			Log.WriteLine(this, "OnClientConnect end");
		}

		/// <summary>
		/// Returns an empty string while no client is recorded or while its socket is no longer
		/// connected.
		/// </summary>
		public string ClientIP {
			get {
				lock(_lock) {
					if(_clientSocket == null) {
						return "";
					}
				
					if(!_clientSocket.Connected) {
						return "";
					}

					return ((IPEndPoint)_clientSocket.Socket.RemoteEndPoint).Address.ToString();
				}
			}
		}
		


		/// <summary>
		/// Accepts a null SocketInfo or one without a socket; either case is only logged.
		/// </summary>
		private void CloseSocket(SocketInfo socketInfo)
		{
			Log.WriteLine(this, "CloseSocket");
			
			if(socketInfo == null) {
				Log.WriteLine(this, "SocketInfo was null");
				return;
			}
			
			Log.WriteLine(this, "Now closing socket:", socketInfo.ID);
			
			if(socketInfo.Socket == null)  {
				Log.WriteLine(this, "socketInfo.Socket was null");
				return;
			}
				
			Log.WriteLine(this, "Actually closing...");
			
			socketInfo.Close();
			
			Log.WriteLine(this, "Done");
		}



		/// <summary>
		/// Only the latest connection has a parser. The previous parser is detached before Stop,
		/// and an error from Stop is logged and ignored so the new parser still starts.
		/// </summary>
		private void WaitForData(SocketInfo soc)
		{
			try {
				Log.WriteLine(this, "WaitForData, socket:", soc.ID);

				if(_clientParser != null) {
					DetachHandlers(_clientParser);
					try {
						_clientParser.Stop();
					} catch(Exception ex) {
						Log.WriteException(this, "error while closing previous client parser", ex);
					}
				}
				_clientParser = new ClientConnectionParser(soc);
				AttachHandlers(_clientParser);
				_clientParser.Start();

				Log.WriteLine(this, "WaitForData done, socket:", soc.ID);
			} catch(Exception ex)
			{
				State = TcpManagerState.ListenError;
				Log.WriteException(this, ex);
				OnError(ex);
			}
		}


		
		
		
		/// <summary>
		/// Does nothing for null, as does DetachHandlers, so both can be called on a parser that
		/// may be absent.
		/// </summary>
		private void AttachHandlers(ClientConnectionParser clientParser)
		{
			if(clientParser == null) {
				return;
			}
			
			clientParser.DataReceived+=new EventHandler<TcpDataEventArgs>(clientParser_DataReceived);
			clientParser.StateChanged+=new EventHandler<ParserStateEventArgs>(clientParser_StateChanged);
			clientParser.KeyValueNeeded+=new EventHandler<SecretKeyEventArgs>(clientParser_KeyValueNeeded);
		}
		private void DetachHandlers(ClientConnectionParser clientParser)
		{
			if(clientParser == null) {
				return;
			}
			
			clientParser.DataReceived-=clientParser_DataReceived;
			clientParser.StateChanged-=clientParser_StateChanged;
			clientParser.KeyValueNeeded-=clientParser_KeyValueNeeded;
		}
		
		/// <summary>
		/// Cleared on every parser state change and set only by ClientKeyMismatch, so it reflects
		/// the latest state.
		/// </summary>
		public bool KeyMismatch { get; set; }
		
		/// <summary>
		/// The three callback states report success with their own result type and leave State
		/// alone. ClientConnected records the parser's socket as the client and marks Connected. A
		/// key mismatch is a ListenError. Idle, receive error and timeout fall back to Listening.
		/// The start and key-sent states change nothing.
		/// </summary>
		private void clientParser_StateChanged(object sender, ParserStateEventArgs e)
		{
			Log.WriteLine(this, "clientParser_StateChanged entered!");
			ClientConnectionParser ccp = (ClientConnectionParser)sender;

			Log.WriteLine(this, "clientParser_StateChanged to ", e.State.ToString());
			KeyMismatch = false;
			switch(e.State)
			{
				case ParserState.ServerCallbackSuccess:
					OnServerCallbackSuccess(new ServerCallbackEventArgs(ResultType.ServerCallback));
					break;
				case ParserState.ServerCallbackWarning:
					OnServerCallbackSuccess(new ServerCallbackEventArgs(ResultType.ServerCallbackWarning));
					break;
				case ParserState.ServerInstrumentQuery:
					OnServerCallbackSuccess(new ServerCallbackEventArgs(ResultType.InstrumentQueried));
					break;
				case ParserState.ClientConnected:
					_clientSocket = ccp.SocketInfo;
					State = TcpManagerState.Connected;
					OnNewClientConnected(new TcpSocketEventArgs(ccp.SocketInfo.Socket));
					break;
				case ParserState.ClientKeyMismatch:
					KeyMismatch = true;
					State = TcpManagerState.ListenError;					
					break;
				case ParserState.Idle:
				case ParserState.ReceiveError:
				case ParserState.Timeout:
					State = TcpManagerState.Listening;
					break;
				case ParserState.ServerCallbackStarted:
				case ParserState.ClientConnectStarted:
				case ParserState.ClientKeySent:
					break;

			}
		}
		
		private void clientParser_DataReceived(object sender, TcpDataEventArgs e)
		{
			Log.WriteLine(this, "clientParser_DataReceived!");

			OnDataReceived(e);
		}


		private void clientParser_KeyValueNeeded(object sender, SecretKeyEventArgs e)
		{
			OnKeyValueNeeded(e);
		}

		/// <summary>
		/// The secret key is parsed as a uint (0 if it does not parse), multiplied by the salt,
		/// shifted right 8 bits and cut to 16 bits. For example, secret 1000 and salt 300 give
		/// 300000; 300000 &gt;&gt; 8 = 1171, and 1171 &amp; 0xFFFF = 1171.
		/// </summary>
		protected virtual void OnKeyValueNeeded(SecretKeyEventArgs e)
		{
			uint s = (uint)((uint.TryParse(Options.SelectedInstrument.SecretKey, out s)) ? s:0);
						
			uint k = s*e.Salt;
			k >>= 8;
			e.Key = k & 0xFFFF;
		}




		/// <summary>
		/// Needs a connected client: _clientSocket is set only when the parser reports
		/// ClientConnected, and Close clears it.
		/// </summary>
		public void SendToClient (byte[] data)
		{
			Log.FlushHexData(this, data, data.Length, "Client Socket sent data");
			_clientSocket.Socket.Send(data);
		}


		#region *** Server Callback Success *** OnServerCallbackSuccess
		/// <summary>
		/// Raised when ServerCallbackSuccess.
		/// </summary>
		[Description("Raised when ServerCallbackSuccess.")]
		public event EventHandler<ServerCallbackEventArgs> ServerCallbackSuccess;

		public ResultType LastServerCallbackResult
		{
			get { return _lastServerCallbackResult; }
			// Raises a change notice only when the value differs.
			set {
				if(_lastServerCallbackResult != value) {
					_lastServerCallbackResult = value;
					OnPropertyChanged("LastServerCallbackResult");
				}
			}
		}
		
		/// <summary>
		/// Handles Success events.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		protected virtual void OnServerCallbackSuccess(ServerCallbackEventArgs e)
		{
			// Every callback result, including warnings and instrument queries, counts as proof
			// that the port forward works.
			PortForwardedSuccessfully = true;
			LastServerCallbackResult = e.Type;
			if (ServerCallbackSuccess != null) {
				ServerCallbackSuccess(this, e);
			}
		}
		#endregion

		#region *** New Client Connected *** OnNewClientConnected
		/// <summary>
		/// Raised when NewClientConnected.
		/// </summary>
		[Description("Raised when NewClientConnected.")]
		public event EventHandler<TcpSocketEventArgs> NewClientConnected;

		/// <summary>
		/// Handles NewClientConnected events.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		protected virtual void OnNewClientConnected(TcpSocketEventArgs e)
		{
			if (NewClientConnected != null) {
				NewClientConnected(this, e);
			}
		}
		#endregion

		#region *** Property Changed *** OnPropertyChanged
		/// <summary>
		/// Raised when PropertyChanged.
		/// </summary>
		[Description("Raised when PropertyChanged.")]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raised when a property changes.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Logs the new value by reading the named property back, so propertyName must name a
			// readable property of this class.
			Log.WriteLine(this, propertyName, " changed to ", PropertyAccessorCache.GetValue(this, propertyName).ToString());

			if(PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Raised when a property changes.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			Log.WriteLine(this, e.PropertyName, " changed to ", PropertyAccessorCache.GetValue(this, e.PropertyName).ToString());

			if(PropertyChanged != null) {
				PropertyChanged(this, e);
			}
		}
		#endregion

		#region *** Error *** OnError

		public class ExceptionEventArgs : EventArgs {
			private readonly Exception _ex;

			public Exception Exception {
				get { return _ex; }
			}
			
			public ExceptionEventArgs(Exception ex) {
				_ex = ex;
			}
		}

		/// <summary>
		/// Raised when Error.
		/// </summary>
		[Description("Raised when Error.")]
		public event EventHandler<ExceptionEventArgs> Error;

		/// <summary>
		/// Handles Error events.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		protected virtual void OnError(Exception ex)
		{
			OnError(new ExceptionEventArgs(ex));
		}


		/// <summary>
		/// Handles Error events.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		protected virtual void OnError(ExceptionEventArgs e)
		{
			if(Error != null) {
				Error(this, e);
			}
		}
		#endregion

		#region *** Data Received *** OnDataReceived
		/// <summary>
		/// Raised when data has been received from client.
		/// </summary>
		[Description("Raised when data has been received from client.")]
		public event EventHandler<TcpDataEventArgs> DataReceived;

		protected void OnDataReceived(byte[] buffer)
		{
			OnDataReceived(new Elsalix.PowerView.Connections.TcpDataEventArgs(buffer));
		}

		[System.Diagnostics.DebuggerStepThrough]
		protected virtual void OnDataReceived(Elsalix.PowerView.Connections.TcpDataEventArgs e)
		{
			if(DataReceived != null) {
				DataReceived(this, e);
			}
		}
		#endregion

		/// <summary>
		/// Passing false makes Dispose do nothing, so only an explicit Dispose closes the sockets
		/// and the parser.
		/// </summary>
		~SimpleTcpConnectionManager()
		{
			Dispose(false);
		}

		#region IDisposable Members
		/// <summary>
		/// Closes everything, then removes this object from finalization.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		private void Dispose(bool disposing)
		{
			if(disposing)
			{
				Close();
			}
		}

		/// <summary>
		/// Returns the id set at construction, for example SimpleTcpCnManager[ab12].
		/// </summary>
		public override string ToString()
		{
			return _id;
		}
	}
}
