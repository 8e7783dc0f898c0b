/*
 * Base class for port drivers that run on a background loop. Write queues byte commands, and each
 * pass of the base MainLoopBody sends at most one of them, then polls ReadInputBytes and raises
 * DataReceived or CommunicationError; the watchdog raises Timeout. Subclasses supply the
 * device-specific open, read, write, clear and close steps. Open requires CommunicationParameters
 * to be set: it opens the device, clears the buffers and only then starts the loop. With
 * disk-binary logging, a capture file records sent, received and cleared bytes with direction
 * markers, and every logging call goes through one shared lock.
 */
using Elsalix.PowerView.Common;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;

namespace Elsalix.PowerView.Connections
{
    public abstract class PortWrapper : AsyncProcessor
    {
        /// <summary>
        /// Zero-length buffer for the purge entry, so a clear logs its direction change without
        /// writing any data bytes.
        /// </summary>
        protected static readonly byte[] EmptyBuffer = new byte[0];

        /// <summary>
        /// Open and ClearBuffersSafe replace this queue rather than draining it, which drops any
        /// commands still waiting.
        /// </summary>
        protected ConcurrentQueue<byte[]> CommandQueue = new ConcurrentQueue<byte[]>();
        private FileStream _fileStream;
        private BinaryWriter _binaryWriter;
        private WriteDirection _bwDirection;

        protected PortWrapper() : base("CommPort")
        {
            SafeMode = false;
        }

        protected abstract byte[] ReadInputBytes();
        protected abstract void ClosePort();
        protected abstract bool IsOpen { get; }
        protected abstract void ClearBuffers();

        protected abstract bool WriteToPort(byte[] buffer);
        protected abstract bool OpenDevice(ICommunicationParameters commParameters);

        public bool SafeMode { get; set; }

        /// <summary>
        /// If logging or the device clear throws, this closes the port, raises PortFailedToOpen and
        /// returns false. Open uses the result to decide whether to start the loop.
        /// </summary>
        public bool ClearBuffersSafe()
        {
            try
            {
                LogBinaryData(EmptyBuffer, WriteDirection.Purging);

                // Pending commands are discarded along with the device buffers, so nothing queued
                // before a clear is sent after it.
                CommandQueue = new ConcurrentQueue<byte[]>();
                ClearBuffers();
                return true;
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                ClosePort();
                OnCommunicationError(new InstrumentCommErrorEventArgs(InstrumentCommErrorEventArgs.ErrorType.PortFailedToOpen));
                return false;
            }
        }

        protected override void MainLoopBody()
        {
            if (!IsOpen)
            {
                return;
            }

            if (!CommandQueue.IsEmpty)
            {
                // command stays null if another thread emptied the queue after the IsEmpty check,
                // or if a null buffer was queued.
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
                        // Close clears the buffers and stops the processor before handlers hear of
                        // the failure.
                        Close();
                        Log.WriteException(this, "Write to port failed after the port was opened! (Usually problem when connecting Usb)", ex);
                        OnCommunicationError(new InstrumentCommErrorEventArgs(InstrumentCommErrorEventArgs.ErrorType.CouldNotSendCommand));
                    }
                }
                // Any dequeue counts as activity for the watchdog, even when nothing was written.
                ResetWatchdogTimer();
            }
            
            //read incoming data
            try
            {
                // An empty array means nothing arrived: the watchdog is not reset and no event is
                // raised.
                var data = ReadInputBytes();
                if(data.Length > 0)
                {
                    ResetWatchdogTimer();
                    Log.DebugWriteLine(this, "AsyncPort Received ", data.Length.ToString(), " bytes from instrument");
                    LogBinaryData(data,WriteDirection.Reading);
                    // Bytes read after the loop has reached Stopped are logged but not raised.
                    if (MainLoopRunState != RunState.Stopped)
                    {
                        OnNewDataReceived(new DataReceivedEventArgs(data));
                    }
                }
            }
            catch(Exception ex)
            {
                Log.WriteException(this, ex);
                OnCommunicationError(new InstrumentCommErrorEventArgs(InstrumentCommErrorEventArgs.ErrorType.CouldNotReadData));
            }            
        }

        protected override void FinalCleanup()
        {
            Log.DebugWriteLine(this, "FinalCleanup");
            // Buffers are cleared only on a live port. ClosePort then runs regardless, and any
            // failure from it is only logged.
            if (IsOpen)
            {
                ClearBuffersSafe();
            }
            try
            {
                ClosePort();
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "Final async port cleanup", ex);
            }
        }

        /// <summary>
        /// The base loop never asks to stop through this check; stopping comes from Close or
        /// Dispose through StopAsyncProcessor.
        /// </summary>
        protected override bool ShouldStopRunning => false;

        protected override void OnWatchdogTimeout()
        {
            Log.WriteLine(this, "Connection timeout (all data received?)");
            // Timeout is raised with null event args.
            OnTimeout(null);
        }

        public event EventHandler<DataReceivedEventArgs> DataReceived;
        public void OnNewDataReceived(DataReceivedEventArgs e)
        {
            // Logs through the text overload with capture off, so it only moves the debug
            // direction marker. Bytes reach the capture file only when callers pass them to the
            // byte overload first, as the base MainLoopBody does.
            LogBinaryData(Encoding.ASCII.GetString(e.DataReceived), WriteDirection.Reading);
            DataReceived?.Invoke(this, e);
        }

        public event EventHandler<InstrumentCommErrorEventArgs> CommunicationError;
        public void OnCommunicationError(InstrumentCommErrorEventArgs e)
        {
            CommunicationError?.Invoke(this, e);
        }

        public event EventHandler Timeout;
        private void OnTimeout(EventArgs e)
        {
            Timeout?.Invoke(this, e);
        }
        
        public ICommunicationParameters CommunicationParameters { get; set; }

        /// <summary>
        /// Called only from the public Open, after CommunicationParameters is known to be set.
        /// </summary>
        private void Open(ICommunicationParameters commParameters)
        {
            // A fresh queue drops commands left over from an earlier session.
            CommandQueue = new ConcurrentQueue<byte[]>();
            CommunicationParameters = commParameters;

            // The capture file is created at most once per wrapper and kept across reopens.
            if (commParameters.DataLoggingMode == Connections.CommunicationParameters.LoggingMode.DiskBinary && _binaryWriter == null)
            {
                CreateBinaryWriter();
            }

            // An exception from OpenDevice propagates out of Open. Its return value is ignored;
            // the IsOpen check below decides what happens next.
            OpenDevice(commParameters);

            if (IsOpen)
            {
                Log.DebugWriteLine(this, "Port opened");
                // The loop starts only after the buffers are cleared, so stale device bytes are
                // not delivered as new data.
                if (ClearBuffersSafe())
                {
                    StartAsyncProcessor();
                }
                else//Usually with Tcp, see if there are some connection issues
                {
                    StopAsyncProcessor();
                }
            }
        }

        private readonly object _bwlock = new object();
        private void CreateBinaryWriter()
        {
            var fileName = UserFolders.GetTemporaryBinFilePath("PowerView");
            // CreateNew throws IOException if a file with that name already exists, and the
            // exception propagates out of Open.
            _fileStream = new FileStream(fileName, FileMode.CreateNew);
            // Serialize
            lock (_bwlock)
            {
                // Assigned under the logging lock, so concurrent LogBinaryData calls see either no
                // writer or a complete one.
                _binaryWriter = new BinaryWriter(_fileStream);
            }
            Log.WriteLine(this,"InstrumentConnection raw data will be serialized as BINARY to '" + fileName + "'");
            Log.DebugWriteLine(this,"NOTE: Temporary files are removed after " + 14 + " days");
        }

        private void LogBinaryData(string stringCommand, WriteDirection dir)
        {
            var asciiEncoding = new ASCIIEncoding();
            // Text is turned into ASCII bytes and logged with capture off, so only the direction
            // tracking and the debug log see it.
            var bArr = asciiEncoding.GetBytes(stringCommand);
            LogBinaryData(bArr, dir, false);
        }

        /// <summary>
        /// With a capture file open, the raw bytes go to it too, each change of direction marked
        /// as BinaryLogWrapper reads it back. The text overload is not captured.
        /// </summary>
        protected void LogBinaryData(byte[] data, WriteDirection dir, bool capture = true)
        {
            lock (_bwlock)
            {
                if (capture && _binaryWriter != null)
                {
                    if (dir != _bwDirection)
                    {
                        // A marker is written only when the direction changes, so a run of data in
                        // one direction shares one marker. For example, sending A, sending B, then
                        // receiving C is written as [SENDING]AB[RECEIVING]C.
                        _binaryWriter.Write(Encoding.ASCII.GetBytes(dir == WriteDirection.Writing ? "[SENDING]" : dir == WriteDirection.Reading ? "[RECEIVING]" : "[CLEARING]"));
                    }
                    _binaryWriter.Write(data);
                    // Flushed after each write, so the file holds every byte captured so far.
                    _binaryWriter.Flush();
                }
                if (dir != _bwDirection)
                {
                    switch (dir)
                    {
                        case WriteDirection.Reading:
                            Log.DebugWriteLine(this, "RECEIVING: = = = = = = = = = = = = = = ");
                            break;
                        case WriteDirection.Writing:
                            if (Log.DebuggingEnabled)
                            {
                                // Only the first command after a direction change is hex-dumped,
                                // and only when debugging is enabled.
                                Log.FlushHexData(this, data, data.Length, "SENDING: = = = = = = = = = = = = = = ");
                            }
                            break;
                        case WriteDirection.Purging:
                            Log.DebugWriteLine(this, "CLEARING: = = = = = = = = = = = = = = ");
                            break;
                    }
                    // Updated whether or not capture is on, so calls through the text overload
                    // also decide where the next file marker goes.
                    _bwDirection = dir;
                }
            }
        }

        #region public members
        
        /// <summary>
        /// Uses communication parameters from stored Setup variable.
        /// </summary>
        public void Open()
        {
            if(CommunicationParameters == null)
            {
                // Throws before touching the device when no parameters are set; PortWrapperFactory
                // sets them when it creates a wrapper.
                throw new InvalidOperationException("Communication parameters not defined");
            }
            Open(CommunicationParameters);
       }

        public void Close()
        {
            if (IsOpen)
            {
                ClearBuffersSafe();
            }

            StopAsyncProcessor();

            Log.DebugWriteLine(this, "Port closed");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopAsyncProcessor();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Queues the passed data, which will then be written to the port.
        /// </summary>
        /// <param name="buffer"></param>
        public void Write(byte[] buffer)
        {
            // Commands are silently dropped while the port is closed or the loop is stopped; the
            // caller gets no error.
            if (!ReadyToSendReceive)
            {
                return;
            }
            CommandQueue.Enqueue(buffer);
            StartAsyncProcessor();
        }

        /// <summary>
        /// Both conditions are needed, since only the running loop dequeues and sends commands on
        /// an open port.
        /// </summary>
        public bool ReadyToSendReceive => (IsOpen && MainLoopRunState != RunState.Stopped);
               
        #endregion
    }
}
