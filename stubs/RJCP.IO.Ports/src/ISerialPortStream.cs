// Stand-in for RJCP.IO.Ports.ISerialPortStream: the serial port operations the connection code calls.
using System;

namespace RJCP.IO.Ports
{
    public interface ISerialPortStream : IDisposable
    {
        bool IsOpen { get; }

        bool IsDisposed { get; }

        bool DtrEnable { get; set; }

        bool RtsEnable { get; set; }

        event EventHandler<SerialDataReceivedEventArgs> DataReceived;

        void Open();

        int Read(byte[] buffer, int offset, int count);

        void Write(byte[] buffer, int offset, int count);

        void Flush();

        void DiscardInBuffer();

        void DiscardOutBuffer();
    }
}
