/*
 * Connection parameters for TCP links. They carry the ITcpConnectionManager that the port wrapper
 * sends and receives through, and set the timeout retry count to 2000 for this connection type.
 */
using System;

namespace Elsalix.PowerView.Connections
{
    [Serializable]
    public class TcpCommunicationParameters : CommunicationParameters
    {
        private ITcpConnectionManager _connectionManager;

        public ITcpConnectionManager ConnectionManager
        {
            get => _connectionManager;
            set => _connectionManager = value;
        }

        public override int NumberOfTimeoutRetries => 2000;

        public TcpCommunicationParameters(ITcpConnectionManager connectionManager):base(ConnectionType.TcpIp)
        {
            _connectionManager = connectionManager;
        }
    }
}
