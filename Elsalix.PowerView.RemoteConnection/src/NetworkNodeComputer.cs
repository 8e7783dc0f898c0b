using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.RemoteConnection
{
	/// <summary>
	/// This computer: its address and listening port, Success while the port is open, Error when
	/// listening failed.
	/// </summary>
	public class NetworkNodeComputer : NetworkNodeWrapperBase
	{
		public NetworkNodeComputer(ITcpConnectionManager manager) : base(manager)
		{
		}

		public override string Name
		{
			get { return "Computer"; }
		}

		public override NetworkStatus Status
		{
			get
			{
				if (Manager.LinkActive)
				{
					return NetworkStatus.Success;
				}

				return Manager.State == TcpManagerState.ListenError ? NetworkStatus.Error : NetworkStatus.Idle;
			}
		}

		public override string Message
		{
			get { return Localization.GetSocketConnectionStatusTitle(Manager.LinkActive); }
		}

		public override string IP
		{
			get { return NatHelper.LocalIPAddress; }
		}

		public override int Port
		{
			get { return Manager.Port; }
		}
	}
}
