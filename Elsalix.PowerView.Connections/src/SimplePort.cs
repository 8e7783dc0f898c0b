/*
 * Wraps a PortWrapper in a blocking send-and-wait API. Bytes arriving through the port's
 * DataReceived event are appended to an internal BinaryQueue and also reported to a listener. The
 * Wait methods poll that queue with short sleeps until enough bytes arrive or a time limit passes.
 * Send overloads turn chars, strings and integers into bytes, as ASCII or in the chosen byte
 * order, and hand them to the port and the listener. ThrowIfNotSuccess decides whether a failed
 * wait throws a SimplePortException or returns a Result code. Dispose unhooks the event handlers
 * from the port.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    #region SimpleCommPort class (wrapper for abstract PortWrapper)
    public class SimplePort : IDisposable
    {
        #region private class members
        private readonly PortWrapper _port;
        private readonly ICommListener _listener;
        /// <summary>
        /// Elapsed time of the most recent wait, set by WaitDataOrTimeout, WaitUntil and WaitAny.
        /// </summary>
        private long _lastWaitingTimeMs;

        public bool ThrowIfNotSuccess
        {
            get => _throwIfNotSuccess;
            set => _throwIfNotSuccess = value;
        }

        /// <summary>
        /// Defaults to true, so failed waits throw unless a caller turns this off.
        /// </summary>
        private bool _throwIfNotSuccess = true;
        /// <summary>
        /// Filled from the port's DataReceived handler and drained by the Wait, Get and Clear
        /// methods.
        /// </summary>
        private BinaryQueue _receiveBuffer = new BinaryQueue(8192);
        #endregion

        #region Result Enum
        /// <summary>
        /// Outcome of the wait methods, also carried by SimplePortException.
        /// </summary>
        public enum Result
        {
            Success,
            DataWasDifferent,
            Timeout,
            CommunicationError,
        }
        #endregion

        #region constructors
        public SimplePort(PortWrapper port, ICommListener listener)
        {
            _port = port;
            _listener = listener;
            AttachHandlers();
        }
        /// <summary>
        /// Uses the shared DummyCommListener when no listener is given.
        /// </summary>
        public SimplePort(PortWrapper port)
            : this(port, DummyCommListener.Instance)
        {   
        }
        #endregion
        #region Port event handlers
        
        /// <summary>
        /// Attached in the constructor. Dispose detaches them so the port's events no longer reach
        /// this instance.
        /// </summary>
        private void AttachHandlers()
        {
            _port.DataReceived += _port_NewRawDataReceived;
            _port.Timeout += _port_Timeout;
            _port.CommunicationError += _port_CommunicationError;
        }

        private void DetachHandlers()
        {
            _port.DataReceived -= _port_NewRawDataReceived;
            _port.Timeout -= _port_Timeout;
            _port.CommunicationError -= _port_CommunicationError;
        }

        /// <summary>
        /// The exception propagates to whatever code raised the port's CommunicationError event,
        /// not into a pending Wait call.
        /// </summary>
        void _port_CommunicationError(object sender, InstrumentCommErrorEventArgs e)
        {
            throw new SimplePortException(Result.CommunicationError);
        }

        /// <summary>
        /// Port timeouts are ignored; each wait method measures its own limit with a Stopwatch.
        /// </summary>
        void _port_Timeout(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Bytes are queued before the listener is told, so a waiting caller can see them as soon
        /// as Enqueue returns.
        /// </summary>
        void _port_NewRawDataReceived(object sender, DataReceivedEventArgs e)
        {
            _receiveBuffer.Enqueue(e.DataReceived);
            _listener.BytesReceived(e.DataReceived);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Encoding.ASCII turns characters outside the ASCII range into '?' bytes.
        /// </summary>
        public void Send(params char[] chars)
        {
            Send(System.Text.Encoding.ASCII.GetBytes(chars));
        }

        public void Send(string chars)
        {
            Send(System.Text.Encoding.ASCII.GetBytes(chars));
        }

        public void Send(byte singleByte)
        {
            Send(new[] {singleByte});
        }

        /// <summary>
        /// Integers default to little-endian. For example, UInt16 0x1234 is sent as 0x34 then 0x12.
        /// </summary>
        public void Send(UInt32 uInt32)
        {
            Send(uInt32, Endianness.LittleEndian);
        }

        public void Send(UInt16 uInt16)
        {
            Send(uInt16, Endianness.LittleEndian);
        }

        public void Send(UInt16 uInt16, Endianness endiannes)
        {
            Send( EndianBitConverter.Instance(endiannes).GetBytes(uInt16));
        }

        public void Send(UInt32 uInt32, Endianness endiannes)
        {
            Send(EndianBitConverter.Instance(endiannes).GetBytes(uInt32));
        }

        /// <summary>
        /// Every Send overload ends here, and the listener is told only after Write returns.
        /// </summary>
        public void Send(byte[] array)
        {
            _port.Write(array);
            _listener.BytesSent(array);
        }

        public long LastWaitingTimeMs => _lastWaitingTimeMs;
        /// <summary>
        /// Polls every 2 ms without consuming anything. It returns true once at least count bytes
        /// are queued, even if the deadline has just passed. Example: with count 4 and only 3 bytes
        /// queued at the end of a 100 ms limit, it returns false.
        /// </summary>
        private bool WaitDataOrTimeout(int count, int milliseconds)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            while ((sw.ElapsedMilliseconds < milliseconds) && (_receiveBuffer.Length < count))
            {
                Thread.Sleep(2);
            }
            _lastWaitingTimeMs = sw.ElapsedMilliseconds;
            Log.DebugWriteLine(this, "Elapsed time: ", _lastWaitingTimeMs.ToString(), " ms");
            return (_receiveBuffer.Length >= count);
        }

        public Result WaitSpecific(byte singleByte, int milliseconds)
        {
            return WaitSpecific(new [] { singleByte }, milliseconds);
        }

        public SimplePort.Result WaitSpecific(char ch, int milliseconds)
        {
            return WaitSpecific((byte)ch, milliseconds);
        }

        public Result WaitSpecific(UInt16 uInt16, Endianness endiannes, int milliseconds)
        {
            return WaitSpecific(EndianBitConverter.Instance(endiannes).GetBytes(uInt16), milliseconds);
        }

        public Result WaitSpecific(UInt16 uInt16, int milliseconds)
        {
            return WaitSpecific(uInt16, Endianness.LittleEndian, milliseconds);
        }

        /// <summary>
        /// Needs at least array.Length bytes before comparing. On a match the expected prefix is
        /// consumed and anything after it stays queued; for example, expecting 0x06 with 06 41 in
        /// the buffer leaves 41.
        /// </summary>
        public Result WaitSpecific(byte[] array, int milliseconds)
        {
            if (!WaitDataOrTimeout(array.Length, milliseconds))
            {
                if (ThrowIfNotSuccess)
                {
                    throw new SimplePortException(Result.Timeout);
                }
                else
                {
                    return Result.Timeout;
                }
            }
            int currentLength = _receiveBuffer.Length;
            if (currentLength > 0)
            {
                // Logs the whole buffer, not only the part being compared.
                Log.FlushHexData(this, _receiveBuffer.Peek(currentLength), currentLength, "Data received:");
            }

            if (_receiveBuffer.SkipIfStartsWith(array))
            {
                return Result.Success;
            }

            if (ThrowIfNotSuccess)
            {
                throw new SimplePortException(Result.DataWasDifferent);
            }
            else
            {
                return Result.DataWasDifferent;
            }
        }

        public T WaitData<T>(int milliseconds)
        {
            T retVal;
            // Marshal.SizeOf gives the unmanaged size of T, which sets how many bytes to wait for;
            // a UInt32 needs 4.
            int sizeOfExpected = Marshal.SizeOf(typeof(T));
            if (!WaitDataOrTimeout(sizeOfExpected, milliseconds))
            {
                if (ThrowIfNotSuccess)
                {
                    throw new SimplePortException(Result.Timeout);
                }
                // When throwing is off, a timeout returns default(T), which cannot be told apart
                // from a received zero value.
                return default;
            }
            var bytes = (byte[])null;
            // The wait above has ensured that at least sizeOfExpected bytes are queued when this
            // runs.
            _receiveBuffer.TryToDequeue(ref bytes, sizeOfExpected);
            var serializer = new RawSerializer();
            if (!serializer.TryDeserialization(bytes, 0, typeof(T)))
            {
                if (ThrowIfNotSuccess)
                {
                    throw new SimplePortException(Result.DataWasDifferent);
                }
                return default;
            }
            retVal = (T) serializer.GetObject();
            return retVal;
        }

        /// <summary>
        /// Waits for certain number of data at maximum in certain time
        /// </summary>
        public byte[] WaitData(int count, int milliseconds)
        {
            // The wait result is not checked. What comes back when fewer than count bytes arrived
            // depends on TryToDequeue.
            WaitDataOrTimeout(count, milliseconds);
            int currentLength = _receiveBuffer.Length;

            var data = (byte[])null;

            _receiveBuffer.TryToDequeue(ref data, count);

            return data;
        }

        /// <summary>
        /// Polls the condition every 10 ms and evaluates it once more after the loop, so the result
        /// reflects the state at return time. The condition can run many times, and the buffer
        /// contents are logged as ASCII.
        /// </summary>
        public bool WaitUntil(Func<bool> condition, int milliseconds)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();
            while ((sw.ElapsedMilliseconds < milliseconds) && !condition())
            {
                Thread.Sleep(10);
            }
            _lastWaitingTimeMs = sw.ElapsedMilliseconds;
            Log.WriteLine(this, "Elapsed time: ", _lastWaitingTimeMs.ToString(), " ms");
            Log.WriteLine(this, "Buffer: ", PeekString());
            return condition();
        }

        public string GetResponse()
        {
            // Drains the whole buffer and decodes it as ASCII.
            return System.Text.Encoding.ASCII.GetString(_receiveBuffer.DequeueAll());
        }

        public byte[] Peek()
        {
            int currentLength = _receiveBuffer.Length;
            // Reads all queued bytes without removing them.
            return _receiveBuffer.Peek(currentLength);
        }

        public string PeekString()
        {
            // Skips decoding when the buffer is empty.
            if (_receiveBuffer.Length == 0)
            {
                return "";
            }
            return System.Text.Encoding.ASCII.GetString(Peek());
        }

        /// <summary>
        /// Waits for any data received
        /// </summary>
        public byte[] WaitAny(int milliseconds)
        {
            // Always lasts about the full time limit. The first wait ends early when a byte
            // arrives, and the sleep below covers the rest. Example: with a 500 ms limit and the
            // first byte at 120 ms, it sleeps another 380 ms, then returns everything that
            // arrived.
            Log.WriteLine(this, "Waiting any data");

            Stopwatch sw = new Stopwatch();
            sw.Start();
            WaitDataOrTimeout(1, milliseconds);
            long elapsedMs = sw.ElapsedMilliseconds;
            if (elapsedMs < milliseconds)
            {
                Log.WriteLine(this, "will wait for another ", (milliseconds - elapsedMs).ToString(), " ms");
                Thread.Sleep((int)(milliseconds - elapsedMs));
            }
            _lastWaitingTimeMs = sw.ElapsedMilliseconds;
            Log.WriteLine(this, "Elapsed time: ", _lastWaitingTimeMs.ToString(), " ms");
            var retVal = _receiveBuffer.DequeueAll();
            Log.FlushHexData(this, retVal, retVal.Length, "Data received:");
            return retVal;
        }

        public void ClearBuffer()
        {
            // Anything left queued would otherwise be compared by the next WaitSpecific or
            // returned by the next read.
            _receiveBuffer.Clear();
        }

        #endregion

        public void Dispose()
        {
            // Only detaches the handlers; the wrapped port itself is not closed or disposed here.
            DetachHandlers();
        }
    }
    #endregion

    /// <summary>
    /// Carries the Result that made a wait fail, and uses its name as the exception message.
    /// </summary>
    public class SimplePortException : Exception
    {
        private readonly SimplePort.Result _result;

        public SimplePort.Result Result => _result;
        public SimplePortException(SimplePort.Result result) : base(result.ToString())
        {
            _result = result;
        }
    }
}
