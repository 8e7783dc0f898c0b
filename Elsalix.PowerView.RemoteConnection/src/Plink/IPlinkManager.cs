/*
 * Controls a Plink connection: Start begins it and TryKillPlink ends it, two flags report its
 * state, and four events report changes in connecting and connection.
 */
using System;

namespace Elsalix.PowerView.RemoteConnection.Plink
{
	public interface IPlinkManager
	{
		bool IsConnected { get; }
		void Start();
		ISSHOptions Options { get; }
		bool IsConnecting { get; }
		void TryKillPlink();
		event EventHandler<EventArgs> IsConnectedChangedEvent;
		event EventHandler<EventArgs> IsConnectingChangedEvent;
		event EventHandler<EventArgs> ConnectedEvent;
		event EventHandler<EventArgs> DisconnectedEvent;
	}
}
