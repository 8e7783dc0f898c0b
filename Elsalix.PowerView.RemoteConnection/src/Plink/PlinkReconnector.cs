/*
 * Wraps another IPlinkManager and retries it. Each disconnect before the try limit starts it again
 * on newly drawn ports, while a connect or the last failed try ends the attempt and resets the
 * count. The wrapped manager's connected, disconnected and connected-changed events pass through
 * private handlers and are raised again with this object as sender. Start and TryKillPlink are the
 * entry points; TryKillPlink detaches the handlers first, so a disconnect that follows is not
 * retried.
 */
namespace Elsalix.PowerView.RemoteConnection.Plink
{
	using System;

	public sealed class PlinkReconnector : IPlinkManager
	{
		private readonly int _allowedNumberOfTries;
		private readonly IPortNumber _portNumber;
		private bool _isConnecting;

		public event EventHandler<EventArgs> ConnectedEvent;
		public event EventHandler<EventArgs> DisconnectedEvent;
		public event EventHandler<EventArgs> IsConnectedChangedEvent;
		public event EventHandler<EventArgs> IsConnectingChangedEvent;

		/// <summary>
		/// Counts disconnects since the last reset; it is compared with the allowed count to choose
		/// between retrying and giving up.
		/// </summary>
		private int CurrentNumberOfTries
		{
			get;
			set;
		}

		public ISSHOptions Options
		{
			get
			{
				return PlinkManager.Options;
			}
		}

		public bool IsConnecting
		{
			get
			{
				return _isConnecting;
			}
			// Raises IsConnectingChangedEvent on every set, even when the value does not change.
			set
			{
				_isConnecting = value;
				InvokeEvent(IsConnectingChangedEvent);
			}
		}

		public bool IsConnected
		{
			get
			{
				return PlinkManager.IsConnected;
			}
		}

		private IPlinkManager PlinkManager
		{
			get;
		}

		/// <summary>
		/// The handlers are attached here, so a null plinkManager throws at construction; Start
		/// re-attaches them after TryKillPlink has removed them.
		/// </summary>
		public PlinkReconnector(IPlinkManager plinkManager, IPortNumber portNumber, int allowedNumberOfTries)
		{
			PlinkManager = plinkManager;
			_allowedNumberOfTries = allowedNumberOfTries;
			_portNumber = portNumber;
			AttachHandlers();
		}

		private void PlinkManagerIsConnectedChangedEvent(object sender, EventArgs e)
		{
			InvokeEvent(IsConnectedChangedEvent);
		}

		public void Start()
		{
			// A Start call made while an attempt is in progress does nothing, so attempts do not
			// overlap.
			if (!IsConnecting)
			{
				IsConnecting = true;
				int remoteServerPort = GetRandomPort();
				int localForwardListenPort = GetRandomPort();

				// Both ports come from the same source; on a match, the local port is drawn once
				// more.
				if (remoteServerPort == localForwardListenPort)
				{
					localForwardListenPort = GetRandomPort();
				}

				// Detaching first keeps each handler attached only once, whether or not
				// TryKillPlink removed it; removing a handler that is not attached has no effect.
				DetachHandlers();
				AttachHandlers();
				// The remote forward listens on the same port it delivers to, while the local
				// forward listens on the other drawn port.
				PlinkManager.Options.RemoteForwardDestinationPort = remoteServerPort;
				PlinkManager.Options.RemoteForwardListenPort = remoteServerPort;
				PlinkManager.Options.LocalForwardListenPort = localForwardListenPort;
				PlinkManager.Start();
			}
		}

		private void DetachHandlers()
		{
			PlinkManager.ConnectedEvent -= PlinkManagerConnectedEvent;
			PlinkManager.DisconnectedEvent -= PlinkManagerDisconnectedEvent;
			PlinkManager.IsConnectedChangedEvent -= PlinkManagerIsConnectedChangedEvent;
		}

		private void AttachHandlers()
		{
			PlinkManager.ConnectedEvent += PlinkManagerConnectedEvent;
			PlinkManager.DisconnectedEvent += PlinkManagerDisconnectedEvent;
			PlinkManager.IsConnectedChangedEvent += PlinkManagerIsConnectedChangedEvent;
		}

		public void TryKillPlink()
		{
			DetachHandlers();
			PlinkManager.TryKillPlink();
			PlinkManager.ConnectedEvent -= PlinkManagerConnectedEvent;
			PlinkManager.DisconnectedEvent -= PlinkManagerDisconnectedEvent;
			PlinkManager.IsConnectedChangedEvent -= PlinkManagerIsConnectedChangedEvent;
			// The flag is cleared directly, so no IsConnectingChangedEvent is raised here.
			_isConnecting = false;
			Reset();
		}

		private void PlinkManagerDisconnectedEvent(object sender, EventArgs e)
		{
			// Example with an allowed count of 3: the first and second disconnects raise the count
			// to 1 and 2 and retry, and the third raises it to 3 and gives up, so there are three
			// tries in all. A count of 0 or 1 gives up on the first disconnect.
			CurrentNumberOfTries++;

			if (CurrentNumberOfTries < _allowedNumberOfTries)
			{
				// Start only begins when not connecting; a retry is part of the same connecting.
				_isConnecting = false;
				Start();
			}
			else
			{
				// Connecting is cleared before listeners hear of the failure, so they see the
				// final state; they get the last try's reason.
				IsConnecting = false;
				DisconnectedEvent?.Invoke(this, e);
				Reset();
			}
		}

		private void PlinkManagerConnectedEvent(object sender, EventArgs e)
		{
			IsConnecting = false;
			InvokeEvent(ConnectedEvent);
			// Resetting after a success gives a later disconnect the full number of retries.
			Reset();
		}

		private int GetRandomPort()
		{
			return _portNumber.GetPortNumber();
		}

		private void Reset()
		{
			CurrentNumberOfTries = 0;
		}

		private void InvokeEvent(EventHandler<EventArgs> myEvent)
		{
			// Passes null as the event arguments, so listeners of these events must not rely on
			// them; only DisconnectedEvent forwards the wrapped manager's arguments.
			if (myEvent != null)
			{
				myEvent(this, null);
			}
		}
	}
}
