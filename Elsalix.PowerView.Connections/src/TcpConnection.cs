/*
 * TCP/IP instrument connection. The constructor passes its parameters to the base class and then
 * calls InitSuccess. The port factory override yields a TCP port wrapper only for the TcpIp
 * connection type.
 */
using System;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    public class TcpConnection : InstrumentConnection
    {
        protected override PortWrapper CreateAsyncPort(CommunicationParameters commParams)
        {
            //************ Log Added ************//
            this.DebugWriteLine("Initializing TcpConnection");

            // A mismatched type is logged first, then thrown as a general Exception with the same
            // message.
            if (commParams.ActualCommunicationType == ConnectionType.TcpIp)
            {
                return new TcpPortWrapper();
            }
            else
            {
                //************ Log Added ************//
                this.DebugWriteLine("Error during init: No connection parameters defined for tcp/ip connection");
                throw new Exception("Error during init: No connection parameters defined for tcp/ip connection");
            }
        }

        public TcpConnection(TcpCommunicationParameters commParameters, IInstrumentProperties instrumentModel) : base(commParameters, instrumentModel)
        {
            this.InitSuccess();
        }
    }
}
