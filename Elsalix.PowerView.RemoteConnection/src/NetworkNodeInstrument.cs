using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.RemoteConnection
{
	/// <summary>
	/// The instrument (or its modem gateway) at the far end: Success once its KEY handshake has
	/// passed, Error when the key did not match, Waiting while the port is open.
	/// </summary>
	public class NetworkNodeInstrument : NetworkNodeWrapperBase
	{
		public NetworkNodeInstrument(ITcpConnectionManager manager) : base(manager)
		{
		}

		public override string Name
		{
			get { return "Instrument"; }
		}

		public override NetworkStatus Status
		{
			get
			{
				if (Manager.State == TcpManagerState.Connected)
				{
					return NetworkStatus.Success;
				}

				if (Manager.KeyMismatch)
				{
					return NetworkStatus.Error;
				}

				return Manager.LinkActive ? NetworkStatus.Waiting : NetworkStatus.Idle;
			}
		}

		public override string Message
		{
			get
			{
				switch (Status)
				{
					case NetworkStatus.Success:
						return Localization.GetString("ClientConnected");
					case NetworkStatus.Error:
						return Localization.GetString("KeyMismatchErrorTitle");
					default:
						return Localization.GetString("WaitingForConnection");
				}
			}
		}

		public override string IP
		{
			get { return Manager.ClientIP; }
		}

		public override int Port
		{
			get { return 0; }
		}
	}
}
