/*
 * Groups four network nodes, computer, router, server and instrument, behind one disposable
 * object.
 */
namespace Elsalix.PowerView.RemoteConnection
{
	using System;

	public interface IRemoteStatusManager: IDisposable
	{
		INetworkNode Computer { get; }
		INetworkNode Router { get; }
		INetworkNode Server { get; }
		INetworkNode Instrument { get; }
	}
}
