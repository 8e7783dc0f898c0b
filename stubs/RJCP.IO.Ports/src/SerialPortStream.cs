// Stand-in for RJCP.IO.Ports.SerialPortStream: hands every call on to System.IO.Ports.SerialPort. DataReceived is raised
// from the stand-in's own thread once ReceivedBytesThreshold bytes wait (Mono's SerialPort raises no DataReceived and
// has no threshold). A pseudo-terminal (socat's pty standing in for a serial cable), whose missing modem lines make
// SerialPort refuse it, is read and written as a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace RJCP.IO.Ports
{
    public class SerialPortStream : ISerialPortStream
    {
        private readonly System.IO.Ports.SerialPort _port = new System.IO.Ports.SerialPort();
        private EventHandler<SerialDataReceivedEventArgs> _dataReceived;
        private int _receivedBytesThreshold = 1;
        private FileStream _line;
        private readonly Queue<byte> _lineInput = new Queue<byte>();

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

        public int ReceivedBytesThreshold { get => _receivedBytesThreshold; set => _receivedBytesThreshold = value; }

        public int ReadTimeout { get => _port.ReadTimeout; set => _port.ReadTimeout = value; }

        public int WriteTimeout { get => _port.WriteTimeout; set => _port.WriteTimeout = value; }

        public int ReadBufferSize { get => _port.ReadBufferSize; set => _port.ReadBufferSize = value; }

        public int WriteBufferSize { get => _port.WriteBufferSize; set => _port.WriteBufferSize = value; }

        public bool IsOpen => !IsDisposed && (_line != null || _port.IsOpen);

        public bool IsDisposed { get; private set; }

        public event EventHandler<SerialDataReceivedEventArgs> DataReceived
        {
            add => _dataReceived += value;
            remove => _dataReceived -= value;
        }

        public void Open()
        {
            CheckDisposed();
            try
            {
                _port.Open();
            }
            catch (IOException) when (File.Exists(_port.PortName))
            {
                _line = new FileStream(Path.GetFullPath(_port.PortName), FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                new Thread(ReadLine) { IsBackground = true, Name = "SerialPortStream line" }.Start();
            }
            new Thread(WatchInput) { IsBackground = true, Name = "SerialPortStream" }.Start();
        }

        /// <summary>Reads what is waiting, at most count bytes; waits up to ReadTimeout for the first byte.</summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            CheckDisposed();
            if (_line == null)
                return _port.Read(buffer, offset, count);
            lock (_lineInput)
            {
                int n = 0;
                for (; n < count && _lineInput.Count > 0; n++)
                    buffer[offset + n] = _lineInput.Dequeue();
                return n;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            CheckDisposed();
            if (_line == null)
                _port.Write(buffer, offset, count);
            else
                _line.Write(buffer, offset, count);
        }

        /// <summary>Waits until the output buffer has been sent; throws TimeoutException after WriteTimeout.</summary>
        public void Flush()
        {
            CheckDisposed();
            if (_line != null)
                return;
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
            if (_line == null)
                _port.DiscardInBuffer();
            else
                lock (_lineInput) _lineInput.Clear();
        }

        public void DiscardOutBuffer()
        {
            CheckDisposed();
            if (_line == null)
                _port.DiscardOutBuffer();
        }

        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            _line?.Dispose();
            if (_port.IsOpen)
                _port.Close();
            _port.Dispose();
        }

        /// <summary>Raises DataReceived while the port is open and ReceivedBytesThreshold bytes wait.</summary>
        private void WatchInput()
        {
            try
            {
                while (IsOpen)
                {
                    if (BytesWaiting >= _receivedBytesThreshold)
                        _dataReceived?.Invoke(this, new SerialDataReceivedEventArgs());
                    else
                        Thread.Sleep(1);
                }
            }
            catch (Exception) when (!IsOpen)
            {
                // The port was closed while the thread looked at it.
            }
        }

        private int BytesWaiting
        {
            get
            {
                if (_line == null)
                    return _port.BytesToRead;
                lock (_lineInput) return _lineInput.Count;
            }
        }

        /// <summary>Keeps what the pseudo-terminal delivers until Read takes it.</summary>
        private void ReadLine()
        {
            var buffer = new byte[4096];
            try
            {
                int n;
                while ((n = _line.Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (_lineInput)
                        for (int i = 0; i < n; i++)
                            _lineInput.Enqueue(buffer[i]);
                }
            }
            catch (Exception) when (IsDisposed)
            {
                // Closed while waiting for input.
            }
        }

        private void CheckDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(nameof(SerialPortStream));
        }
    }
}
