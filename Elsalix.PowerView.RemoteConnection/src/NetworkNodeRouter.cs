using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.RemoteConnection
{
	/// <summary>
	/// The router in front of this computer: Success once the port is forwarded (by UPnP, or
	/// proven by a server callback), Waiting while the port is open but not yet known to be
	/// reachable. Its address is the public one the server saw.
	/// </summary>
	public class NetworkNodeRouter : NetworkNodeWrapperBase
	{
		private readonly IServerNotifier _serverNotifier;

		public NetworkNodeRouter(ITcpConnectionManager manager, IServerNotifier serverNotifier) : base(manager)
		{
			_serverNotifier = serverNotifier;
			Watch(serverNotifier);
		}

		public override string Name
		{
			get { return "Router"; }
		}

		public override NetworkStatus Status
		{
			get
			{
				if (!Manager.LinkActive)
				{
					return NetworkStatus.Idle;
				}

				return Manager.PortForwardedSuccessfully || Manager.RouterSupportsUPnP ? NetworkStatus.Success : NetworkStatus.Waiting;
			}
		}

		public override string Message
		{
			get { return GetStatusText(Status); }
		}

		public override string IP
		{
			get { return _serverNotifier.State.Ip; }
		}

		public override int Port
		{
			get { return Manager.Port; }
		}
	}
}
