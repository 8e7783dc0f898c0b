using System;
using System.ComponentModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.RemoteConnection
{
	/// <summary>
	/// Registers this client with the remote-connection server: an HTTP GET of the configured
	/// server URL with the listening port, the selected instrument's serial number and this
	/// machine's id, answered by a &lt;Result&gt; document. The server then calls the port back
	/// (ClientConnectionParser). A server that cannot be reached gives Exception, which is retried;
	/// NoRouteToHost is the server's own answer that it cannot reach the port.
	/// </summary>
	public class ServerNotifier : IServerNotifier
	{
		private readonly object _lock = new object();
		private AsyncWebRequest _request;
		private IServerRegistrationResult _state = new ServerRegistrationResult(ResultType.None, "");

		public ServerNotifier(IRemoteServerConfiguration config)
		{
			Config = config;
		}

		public IRemoteServerConfiguration Config { get; }

		public IServerRegistrationResult State
		{
			get { return _state; }
			private set
			{
				_state = value;
				OnPropertyChanged("State");
			}
		}

		/// <summary>
		/// The address asked: the server URL for the connection type, with the registration values.
		/// </summary>
		public string GetRegistrationUrl(int port)
		{
			return Config.ServerUrlViaConnectionType
				+ "?port=" + port
				+ "&serial=" + Uri.EscapeDataString(Config.SelectedInstrument.SerialNumber ?? "")
				+ "&id=" + Uri.EscapeDataString(MachineInfo.UniqueID);
		}

		public void RegisterClient(int port)
		{
			var request = new AsyncWebRequest();
			request.StateChanged += Request_StateChanged;
			request.DataReceived += Request_DataReceived;
			lock (_lock)
			{
				_request = request;
			}

			string url = GetRegistrationUrl(port);
			Log.WriteLine(this, "Registering at ", url);
			try
			{
				request.Begin(url);
			}
			catch (Exception ex)
			{
				Log.WriteException(this, ex);
				Finish(request, new ServerRegistrationResult(ResultType.Exception, ex.Message));
			}
		}

		/// <summary>
		/// Forgets the running request and the last result, so the next opening of the port
		/// registers again. The nodes read the cleared result on the manager's state change.
		/// </summary>
		public void Stop()
		{
			lock (_lock)
			{
				_request = null;
				_state = new ServerRegistrationResult(ResultType.None, "");
			}
		}

		private void Request_StateChanged(object sender, EventArgs e)
		{
			var request = (AsyncWebRequest)sender;
			switch (request.State)
			{
				case AsyncWebRequest.AsyncState.CouldNotConnect:
				case AsyncWebRequest.AsyncState.Timeout:
					Finish(request, new ServerRegistrationResult(ResultType.Exception, Localization.GetServerResponse(ResultType.NoRouteToHost.ToString())));
					break;
				case AsyncWebRequest.AsyncState.UnknownError:
					Finish(request, new ServerRegistrationResult(ResultType.Exception, ""));
					break;
			}
		}

		private void Request_DataReceived(AsyncWebRequest sender, EventArgsExt<string> args)
		{
			IServerRegistrationResult result;
			try
			{
				result = XmlHelper<ServerRegistrationResult>.DeserializeString(args.Value);
			}
			catch (Exception ex)
			{
				Log.WriteException(this, ex);
				result = new ServerRegistrationResult(ResultType.Unknown, args.Value);
			}

			Finish(sender, result);
		}

		private void Finish(AsyncWebRequest request, IServerRegistrationResult result)
		{
			lock (_lock)
			{
				if (request != _request)
				{
					return;
				}

				_request = null;
			}

			Log.WriteLine(this, "Registration result: ", result.ToString());
			State = result;
			DataReceived?.Invoke(this, new EventArgsExt<IServerRegistrationResult>(result));
		}

		public event EventHandlerExt<IServerNotifier, IServerRegistrationResult> DataReceived;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
