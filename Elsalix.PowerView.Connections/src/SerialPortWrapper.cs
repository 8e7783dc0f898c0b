/*
 * Drives a serial port through RJCP SerialPortStream. The overridden loop only sends queued
 * commands; incoming bytes arrive through the stream's DataReceived event and are copied out and
 * raised as DataReceived. Opening builds a new stream from SerialCommunicationParameters, resolves
 * a COM name from a display name, and on success clears the buffers and attaches the receive
 * handler. Closing hands disposal to a thread-pool task, and writes, the open check and that
 * disposal all take one lock.
 */
using Elsalix.PowerView.Common;
using RJCP.IO.Ports;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Elsalix.PowerView.Connections
{
    public class SerialPortWrapper : PortWrapper
    {
        public SerialPortWrapper()
        {
        }

        public static string[] GetDeviceNames()
        {
            // Returns the port names the RJCP library reports for this machine.
            return SerialPortStream.GetPortNames();
        }

        public static int[] GetBaudRates()
        {
            // A fixed list in ascending order, so a selector that picks the last item gets 115200.
            return new[] { 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        }

        /// <summary>
        /// Raises the receive event as soon as one byte is buffered.
        /// </summary>
        private const int ReceivedBytesThreshold = 1;
        /// <summary>
        /// Read and write timeouts are in milliseconds.
        /// </summary>
        private const int ReadTimeout = 500;
        private const int WriteTimeout = 500;
        private const int ReadBufferSize = 32768;
        private const int WriteBufferSize = 1024;

        public ISerialPortStream CurrentPort { get; private set; }

        #region unused

        protected override byte[] ReadInputBytes()
        {
            // The overriding MainLoopBody below never calls this method, so the base read path is
            // not taken.
            throw new NotSupportedException("Serial data is received through the DataReceived event.");
        }

        #endregion

        protected override void ClosePort()
        {
            Log.DebugWriteLine(this, "ClosePort");
            if (CurrentPort == null)
            {
                return;
            }

            if (!CurrentPort.IsOpen)
            {
                return;
            }
            Log.DebugWriteLine(this, "Closing serial port");
            
            try
            {
                // The current stream is captured so the task disposes this instance even if Open
                // has replaced CurrentPort by then.
                var port = CurrentPort;
                // Disposal runs on a thread-pool task, so ClosePort returns before the port is
                // actually released. The catch only sees failures to start the task.
                Task.Run(() => CloseSerialOnExit(port));
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "Error while closing SerialConnection", ex);
            }
        }

        private void CloseSerialOnExit(ISerialPortStream port)
        {
            try
            {
                Log.DebugWriteLine(this, "Started closing");
                // No write or open check can run on the stream while it is being disposed. The
                // IsOpen call inside ClearBuffers re-enters this lock, which Monitor allows on the
                // same thread.
                lock (_exclusivePortAccess)
                {
                    // Buffers are cleared only if this stream is still current, because
                    // ClearBuffers acts on CurrentPort rather than on the captured stream.
                    if (ReferenceEquals(port, CurrentPort))
                    {
                        ClearBuffers();
                    }
                    port.Dispose();
                }
                Log.DebugWriteLine(this, "Closing success");
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "Error while closing SerialConnection on new thread", ex);
            }
        }

        private readonly byte[] _buffer = new byte[32768];
        private void CurrentPortOnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Receiving data counts as watchdog activity, just as a dequeued command does in
            // MainLoopBody.
            ResetWatchdogTimer();

            // Reads whatever is buffered, up to 32768 bytes at once, into a reused buffer;
            // anything beyond that stays in the stream.
            var count = CurrentPort.Read(_buffer, 0, _buffer.Length);
            // Copied to an exact-size array because _buffer is overwritten by the next event.
            var data = new byte[count];
            System.Buffer.BlockCopy(_buffer, 0, data, 0, count);
            OnNewDataReceived(new DataReceivedEventArgs(data));            
        }

        protected override void MainLoopBody()
        {
            if (!IsOpen)
            {
                return;
            }

            // Unlike the base loop, this body never reads, so a pass with an empty queue does
            // nothing.
            if (CommandQueue.IsEmpty)
            {
                return;
            }
            else
            {
                CommandQueue.TryDequeue(out var command);
                if (command != null)
                {
                    try
                    {
                        LogBinaryData(command, WriteDirection.Writing);
                        WriteToPort(command);
                    }
                    catch (Exception ex)
                    {
                        Close();
                        Log.WriteException(this, "Write to port failed after the port was opened! (Usually problem when connecting Usb)", ex);
                        OnCommunicationError(new InstrumentCommErrorEventArgs(InstrumentCommErrorEventArgs.ErrorType.CouldNotSendCommand));
                    }
                }
                ResetWatchdogTimer();
            }
        }

        protected override bool OpenDevice(ICommunicationParameters commParameters)
        {
            var serialCommunicationParameters = commParameters as SerialCommunicationParameters;
            if (serialCommunicationParameters == null)
            {
                // Only SerialCommunicationParameters or its subclasses are accepted; this
                // exception propagates out of PortWrapper.Open.
                throw new ArgumentException("Expected SerialCommunicationParameters in OpenDevice");
            }
            Log.DebugWriteLine(this, "SerialPortWrapper.OpenDevice");

            InitPort(serialCommunicationParameters);
                        
            // An open failure is logged; callers find out through the return value and IsOpen.
            try
            {
                CurrentPort.Open();
            }
            catch (Exception ex)
            {
                Log.DebugWriteLine("Unable to open port" + ex);
            }
            // The stream's IsOpen reports whether the open in the try above succeeded.
            if (CurrentPort.IsOpen)
            {
                // Buffers are discarded before the handler is attached, so bytes left over from
                // before the open are not raised.
                ClearBuffers();
                CurrentPort.DataReceived += CurrentPortOnDataReceived;
            }
            // Returns whether the port opened.
            return CurrentPort.IsOpen;
        }

        private void InitPort(SerialCommunicationParameters serialCommunicationParameters)
        {
            // Builds a fresh, unopened stream on each open. The class constants set the threshold,
            // timeouts and buffer sizes, and handshaking is off.
            CurrentPort = new SerialPortStream
            {
                ReceivedBytesThreshold = ReceivedBytesThreshold,
                ReadTimeout = ReadTimeout,
                WriteTimeout = WriteTimeout,
                ReadBufferSize = ReadBufferSize,
                WriteBufferSize = WriteBufferSize,
                PortName = GetPortName(serialCommunicationParameters),
                BaudRate = serialCommunicationParameters.BaudRate,
                Parity = serialCommunicationParameters.Parity,
                StopBits = serialCommunicationParameters.StopBits,
                DtrEnable = serialCommunicationParameters.DtrEnable,
                RtsEnable = serialCommunicationParameters.RtsEnable,
                Handshake = RJCP.IO.Ports.Handshake.None
            };
        }

        private static string GetPortName(ICommunicationParameters serialCommunicationParameters)
        {
            string commaPortName;
            // Names starting with "COM" are used as they are. Otherwise the first COM name in
            // parentheses is taken, case-insensitively, so "USB Serial Port (COM7)" gives "COM7";
            // with no match the result is an empty string.
            if (serialCommunicationParameters.PortName.StartsWith("COM"))
            {
                commaPortName = serialCommunicationParameters.PortName;
            }
            else
            {
                commaPortName = Regex.Match(serialCommunicationParameters.PortName, @"(?<=\()(COM\d+)(?=\))", RegexOptions.IgnoreCase).ToString();
            }
            return commaPortName;
        }

        protected override bool IsOpen
        {
            get
            {
                lock (_exclusivePortAccess)
                {
                    // A disposed stream counts as closed, which matters after CloseSerialOnExit
                    // has run.
                    return CurrentPort != null && !CurrentPort.IsDisposed && CurrentPort.IsOpen;
                }
            }
        }

        protected override void ClearBuffers()
        {
            // Failures are logged and swallowed, so callers such as ClearBuffersSafe never see
            // them.
            try
            {
                Log.DebugWriteLine(this, "Clearing IN/OUT buffers");
                if (IsOpen)
                {
                    CurrentPort.DiscardInBuffer();
                    CurrentPort.DiscardOutBuffer();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "Clearing buffers threw", ex);
            }
        }

        private readonly object _exclusivePortAccess = new object();

		protected override bool WriteToPort(byte[] buffer)
        {
            // Writes and flushes under the port lock. Exceptions propagate to MainLoopBody, which
            // closes the wrapper and reports CouldNotSendCommand; whenever the method returns, it
            // returns true.
            lock (_exclusivePortAccess)
            {
                Log.DebugWriteLine(this, "Writing to port...");
                CurrentPort.Write(buffer, 0, buffer.Length);
                CurrentPort.Flush();
                Log.DebugWriteLine(this, "Writing to port done");
                return true;
            }
        }

        /// <summary>
        /// Watchdog interval in milliseconds; PortWrapper.OnWatchdogTimeout raises Timeout when it
        /// fires.
        /// </summary>
        public override int WatchdogTimeMs => 2000;
    }
}
