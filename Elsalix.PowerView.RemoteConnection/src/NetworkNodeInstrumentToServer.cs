using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.RemoteConnection
{
    public class NetworkNodeInstrumentToServer : NetworkNodeWrapperBase
    {
        private readonly RemoteStatusManager _parent;

        public NetworkNodeInstrumentToServer(RemoteStatusManager parent) : base(parent.Manager)
        {
            _parent = parent;
        }

        public override string Name
        {
            get { return "InstrumentToServer"; }
        }

        public override NetworkStatus Status
        {
            get { return GetStatus(_parent.Manager.State, _parent.Manager.LastServerCallbackResult); }
        }

        public override string Message
        {
            get
            {
                // Reports connected whenever the server result is Registered, whatever the TCP
                // state. Status counts that result only while Listening.
                if (_parent.Manager.State == TcpManagerState.Connected ||
                    _parent.Manager.LastServerCallbackResult == ResultType.Registered)
                {
                    return Localization.GetString("ClientConnected");
                }

                return Localization.GetString("WaitingForConnection");
            }
        }

        public override string IP
        {
            get { return _parent.Manager.ClientIP; }
        }

        public override int Port
        {
            // This node reports no port; the value is always 0.
            get { return 0; }
        }

        /// <summary>
        /// Maps the link state to a status. Listening gives Success only once the server reports
        /// Registered, otherwise Waiting. Connected always gives Success and ListenError gives Error. Any
        /// other state gives Idle.
        /// </summary>
        public static NetworkStatus GetStatus(TcpManagerState tcpManagerState, ResultType serverResult)
        {
            switch (tcpManagerState)
            {
                case TcpManagerState.Listening:
                    if (serverResult == ResultType.Registered)
                    {
                        return NetworkStatus.Success;
                    }

                    return NetworkStatus.Waiting;
                case TcpManagerState.Connected:
                    return NetworkStatus.Success;
                case TcpManagerState.ListenError:
                    return NetworkStatus.Error;
            }

            return NetworkStatus.Idle;
        }
    }
}
