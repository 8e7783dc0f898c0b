// Stand-in for RJCP.IO.Ports.SerialPortStream: hands every call on to System.IO.Ports.SerialPort.
using System;
using System.Threading;

namespace RJCP.IO.Ports
{
    public class SerialPortStream : ISerialPortStream
    {
        private readonly System.IO.Ports.SerialPort _port = new System.IO.Ports.SerialPort();
        private EventHandler<SerialDataReceivedEventArgs> _dataReceived;

        public SerialPortStream()
        {
            _port.DataReceived += PortOnDataReceived;
        }

        public static string[] GetPortNames()
        {
            return System.IO.Ports.SerialPort.GetPortNames();
        }

        public string PortName { get => _port.PortName; set => _port.PortName = value; }

        public int BaudRate { get => _port.BaudRate; set => _port.BaudRate = value; }

        public Parity Parity
        {
            get => (Parity)Enum.Parse(typeof(Parity), _port.Parity.ToString());
            set => _port.Parity = (System.IO.Ports.Parity)Enum.Parse(typeof(System.IO.Ports.Parity), value.ToString());
        }

        public StopBits StopBits
        {
            get => _port.StopBits == System.IO.Ports.StopBits.Two ? StopBits.Two
                : _port.StopBits == System.IO.Ports.StopBits.OnePointFive ? StopBits.One5 : StopBits.One;
            set => _port.StopBits = value == StopBits.Two ? System.IO.Ports.StopBits.Two
                : value == StopBits.One5 ? System.IO.Ports.StopBits.OnePointFive : System.IO.Ports.StopBits.One;
        }

        public Handshake Handshake
        {
            get
            {
                switch (_port.Handshake)
                {
                    case System.IO.Ports.Handshake.XOnXOff: return Handshake.XOn;
                    case System.IO.Ports.Handshake.RequestToSend: return Handshake.Rts;
                    case System.IO.Ports.Handshake.RequestToSendXOnXOff: return Handshake.RtsXOn;
                    default: return Handshake.None;
                }
            }
            set
            {
                switch (value)
                {
                    case Handshake.XOn: _port.Handshake = System.IO.Ports.Handshake.XOnXOff; break;
                    case Handshake.Rts: _port.Handshake = System.IO.Ports.Handshake.RequestToSend; break;
                    case Handshake.RtsXOn: _port.Handshake = System.IO.Ports.Handshake.RequestToSendXOnXOff; break;
                    default: _port.Handshake = System.IO.Ports.Handshake.None; break;
                }
            }
        }

        public bool DtrEnable { get => _port.DtrEnable; set => _port.DtrEnable = value; }

        public bool RtsEnable { get => _port.RtsEnable; set => _port.RtsEnable = value; }

        public int ReceivedBytesThreshold { get => _port.ReceivedBytesThreshold; set => _port.ReceivedBytesThreshold = value; }

        public int ReadTimeout { get => _port.ReadTimeout; set => _port.ReadTimeout = value; }

        public int WriteTimeout { get => _port.WriteTimeout; set => _port.WriteTimeout = value; }

        public int ReadBufferSize { get => _port.ReadBufferSize; set => _port.ReadBufferSize = value; }

        public int WriteBufferSize { get => _port.WriteBufferSize; set => _port.WriteBufferSize = value; }

        public bool IsOpen => !IsDisposed && _port.IsOpen;

        public bool IsDisposed { get; private set; }

        public event EventHandler<SerialDataReceivedEventArgs> DataReceived
        {
            add => _dataReceived += value;
            remove => _dataReceived -= value;
        }

        public void Open()
        {
            CheckDisposed();
            _port.Open();
        }

        /// <summary>Reads what is waiting, at most count bytes; waits up to ReadTimeout for the first byte.</summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            CheckDisposed();
            return _port.Read(buffer, offset, count);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            CheckDisposed();
            _port.Write(buffer, offset, count);
        }

        /// <summary>Waits until the output buffer has been sent; throws TimeoutException after WriteTimeout.</summary>
        public void Flush()
        {
            CheckDisposed();
            var waitUntil = _port.WriteTimeout < 0 ? DateTime.MaxValue : DateTime.UtcNow.AddMilliseconds(_port.WriteTimeout);
            while (_port.BytesToWrite > 0)
            {
                if (DateTime.UtcNow > waitUntil)
                    throw new TimeoutException("The serial port did not send its output in time.");
                Thread.Sleep(1);
            }
        }

        public void DiscardInBuffer()
        {
            CheckDisposed();
            _port.DiscardInBuffer();
        }

        public void DiscardOutBuffer()
        {
            CheckDisposed();
            _port.DiscardOutBuffer();
        }

        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            _port.DataReceived -= PortOnDataReceived;
            if (_port.IsOpen)
                _port.Close();
            _port.Dispose();
        }

        private void PortOnDataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            if (!IsDisposed && _port.BytesToRead > 0)
                _dataReceived?.Invoke(this, new SerialDataReceivedEventArgs());
        }

        private void CheckDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(nameof(SerialPortStream));
        }
    }
}
