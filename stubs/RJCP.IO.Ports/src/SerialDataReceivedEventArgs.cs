// Stand-in for RJCP.IO.Ports.SerialDataReceivedEventArgs: raised when bytes are waiting in the receive buffer.
using System;

namespace RJCP.IO.Ports
{
    public class SerialDataReceivedEventArgs : EventArgs
    {
    }
}
