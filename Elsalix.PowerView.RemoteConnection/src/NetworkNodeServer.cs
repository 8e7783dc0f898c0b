/*
 * Presents the remote-connection server as one network node for the status display. It turns the
 * server notifier's latest registration result and the reconnector's countdown into status,
 * message, address and retry values. Both sources are passed to Watch in the constructor. Every
 * property reads them again on each call instead of caching.
 */
using System;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.RemoteConnection
{
	/// <summary>
	/// The remote-connection server: its registration result, and the countdown of the
	/// registration retries.
	/// </summary>
	public class NetworkNodeServer : NetworkNodeWrapperBase
	{
		private readonly IServerNotifier _serverNotifier;
		private readonly ServerReconnector _reconnector;

		public NetworkNodeServer(ITcpConnectionManager manager, IServerNotifier serverNotifier, ServerReconnector reconnector) : base(manager)
		{
			_serverNotifier = serverNotifier;
			_reconnector = reconnector;
			Watch(serverNotifier);
			Watch(reconnector);
		}

		public override string Name
		{
			get { return "Server"; }
		}

		public override NetworkStatus Status
		{
			get
			{
				// Any result not listed falls through to the link check below: Waiting while the
				// manager's link is active, otherwise Idle.
				switch (_serverNotifier.State.Type)
				{
					case ResultType.Registered:
					case ResultType.AlreadyRegistered:
					case ResultType.Success:
					case ResultType.SuccessCaution:
					case ResultType.ServerCallback:
					case ResultType.ServerCallbackWarning:
						return NetworkStatus.Success;
					case ResultType.NoRouteToHost:
					case ResultType.MaxRetryExceeded:
					case ResultType.Exception:
					case ResultType.ClientIncompatibleSoftware:
						return NetworkStatus.Error;
				}

				return Manager.LinkActive ? NetworkStatus.Waiting : NetworkStatus.Idle;
			}
		}

		/// <summary>
		/// The server's own message, else the text for its result.
		/// </summary>
		public override string Message
		{
			get
			{
				IServerRegistrationResult state = _serverNotifier.State;
				// A null or empty server message falls back to the localized text keyed by the
				// enum name, for example "NoRouteToHost".
				return string.IsNullOrEmpty(state.Message) ? Localization.GetServerResponse(state.Type.ToString()) : state.Message;
			}
		}

		public override string IP
		{
			get { return ServerUri == null ? "" : ServerUri.Host; }
		}

		public override int Port
		{
			get { return ServerUri == null ? 0 : ServerUri.Port; }
		}

		public override bool AutoRetrying
		{
			get { return _reconnector.Retrying; }
		}

		public override int AutoRetryingSeconds
		{
			get { return _reconnector.SecondsRemaining; }
		}

		private Uri ServerUri
		{
			get
			{
				Uri uri;
				// A URL that is null or not absolute gives null, so IP becomes "" and Port 0
				// instead of throwing. The URL is parsed again on every read.
				return Uri.TryCreate(_serverNotifier.Config.ServerUrlViaConnectionType, UriKind.Absolute, out uri) ? uri : null;
			}
		}
	}
}
