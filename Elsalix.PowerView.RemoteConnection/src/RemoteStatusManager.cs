using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.RemoteConnection
{
	/// <summary>
	/// The status of each hop between this computer and the instrument, over one TCP manager and
	/// one server notifier. It registers with the server whenever the port opens, and retries the
	/// registration (ServerReconnector).
	/// </summary>
	public class RemoteStatusManager : IRemoteStatusManager
	{
		/// <summary>
		/// Registration is retried this many times, this many seconds apart.
		/// </summary>
		public const int RegistrationRetries = 3;
		public const int SecondsBetweenRegistrations = 30;

		private readonly ServerReconnector _serverReconnector;

		public RemoteStatusManager(ITcpConnectionManager manager, IServerNotifier serverNotifier)
		{
			Manager = manager;
			ServerNotifier = serverNotifier;
			_serverReconnector = new ServerReconnector(serverNotifier, manager, RegistrationRetries, SecondsBetweenRegistrations);
			Computer = new NetworkNodeComputer(manager);
			Router = new NetworkNodeRouter(manager, serverNotifier);
			Server = new NetworkNodeServer(manager, serverNotifier, _serverReconnector);
			Instrument = new NetworkNodeInstrument(manager);
			InstrumentToServer = new NetworkNodeInstrumentToServer(this);
		}

		public ITcpConnectionManager Manager { get; }
		public IServerNotifier ServerNotifier { get; }
		public INetworkNode Computer { get; }
		public INetworkNode Router { get; }
		public INetworkNode Server { get; }
		public INetworkNode Instrument { get; }
		public INetworkNode InstrumentToServer { get; }

		/// <summary>
		/// Stops the registration and the nodes' watching; the manager itself belongs to the
		/// settings and stays.
		/// </summary>
		public void Dispose()
		{
			_serverReconnector.Dispose();
			Computer.Dispose();
			Router.Dispose();
			Server.Dispose();
			Instrument.Dispose();
			InstrumentToServer.Dispose();
		}
	}
}
