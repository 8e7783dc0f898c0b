/*
 * Runs a command-and-response exchange with an instrument over a PortWrapper. A public Try* call
 * picks an InstrumentCommand, resets the counters and hands the encoded 6-byte command to a
 * CommandSender, which drains stale input and writes the command. Port data events go to
 * asyncPort_NewRawDataReceived, which dispatches on the shared ConnectionState: SimpleParserLoop
 * consumes the echo and the length header, DownloadSingleBlockData checks each block's CRC, and
 * the remaining bytes are flushed to NewRawDataReceived subscribers before the connection switches
 * to plain forwarding. A block download requests successive blocks until one shorter than 0x4000
 * bytes arrives, then sends END_RECORD_DUMMY_CRC. Timeouts and CRC failures resend the same
 * command up to a limit, and a pending stop request or an unready TCP port holds the command in
 * _commandSender until it can be resent.
 */
using System;
using System.Linq;
using System.Text;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    /// <summary>
    /// Object of this type reprents the physical connection to a PowerView instruments.
    /// It buffers incoming data, and sends it as soon as the instrument stops sending
    /// by comparing the expected length of data and comparing it to the data in the buffer.
    /// </summary>
    public class InstrumentConnection
    {
        public const ushort RECORD_CONSTANT_CRC = 0x0c4d;    // 3149
        /// <summary>
        /// Two-byte value enqueued after the last block of a block download, so subscribers receive
        /// it as a separate chunk that marks the end of the record.
        /// </summary>
        public const ushort END_RECORD_DUMMY_CRC = 0xc1ce;   // 49614

        #region Fields

        /// <summary>
        /// Written by SendStopRequest; the instrument's reply to it is awaited in the
        /// SendingStopRequest case of SimpleParserLoop.
        /// </summary>
        private static readonly byte[] _stopRequest = { 0x1b, 0x1b, 0x1b, 0x1b, 0x1b, 0x1b };
        /// <summary>
        /// Every send, readiness check and event subscription goes through this port. The
        /// constructor reads its communication parameters, so it must not be null there.
        /// </summary>
        private readonly PortWrapper asyncPort;

        /// <summary>
        /// Counts every non-null chunk the port delivers after the last Try* call, whatever the
        /// state.
        /// </summary>
        protected int totalBytesReceived;
        /// <summary>
        /// Same count as above, but SendNow rewinds it before each send: to zero, or during a block
        /// download to the bytes of the blocks already accepted, so a resent block is not counted
        /// twice.
        /// </summary>
        protected int totalBytesReceivedWithoutErrors;

        /// <summary>
        /// Four hex characters taken from a new GUID string; ToString appends them so instances can
        /// be told apart in log output.
        /// </summary>
        protected readonly string Id = Guid.NewGuid().ToString().Substring(4, 4);
        /// <summary>
        /// Drives the retry of a postponed TCP send; TcpIpPostponeSending starts it and its expiry
        /// handler stops it again.
        /// </summary>
        private readonly WatchdogTimer _portOpenTimer;

        #endregion

        #region Properties

        /// <summary>
        /// Retry limit shared by the timeout path and the CRC-failure path, compared against
        /// retryNumber. Example: with a limit of 5, retries happen while retryNumber is 0 to 4, so
        /// a block is requested at most six times.
        /// </summary>
        private int MaxNumberOfRetries { get { return asyncPort == null ? 5 : asyncPort.CommunicationParameters.NumberOfTimeoutRetries; } }

        /// <summary>
        /// Gets or sets stored connection state
        /// </summary>
        private ConnectionState State
        {
            get { return state; }
            // Every assignment is logged, even when the value does not change. Entering
            // ReadyToSendData or DownloadingSingleBlock also raises ReadyToSendData synchronously,
            // so subscriber code runs before the method that assigned the state continues.
            set
            {
                state = value;
                Log.PropertyChanged(this, "State", value);
                if (value == ConnectionState.ReadyToSendData || value == ConnectionState.DownloadingSingleBlock)
                {
                    OnReadyToSendData(null);
                }
            }
        }

        /// <summary>
        /// True while incoming chunks are passed straight to subscribers without being buffered.
        /// </summary>
        public bool ForwardingData
        {
            get { return state == ConnectionState.ForwardingData; }
        }

        #endregion

        #region Data and state

        /// <summary>
        /// Shared parser state: asyncPort_NewRawDataReceived dispatches on it, and SimpleParserLoop
        /// advances it until a pass leaves it unchanged.
        /// </summary>
        private enum ConnectionState
        {
            /// <summary>
            /// We are ready to receive commands, and no data has been received 
            /// </summary>
            Idle = 0,
            /// <summary>
            /// We are either broken or idle...
            /// </summary>
            Error = 1,

            /// <summary>
            /// We have sent a command to the instrument and are now waiting
            /// for the instrument to repeat it
            /// </summary>
            CommunicationStarted = 2,
            /// <summary>
            /// We have received the command echo
            /// </summary>
            MainCommandEchoReceived = 3,
            /// <summary>
            /// We have received the extended command echo
            /// </summary>
            ExtCommandEchoReceived = 4,
            /// <summary>
            /// The length header after the echo has been read into ExpectedDataOrBlockLength.
            /// </summary>
            LengthReceived = 5,
            /// <summary>
            /// Payload bytes are collected until a whole block plus its two-byte CRC is buffered.
            /// </summary>
            DownloadingSingleBlock = 6,
            /// <summary>
            /// Header parsing is done; buffered data is flushed to subscribers and later chunks are
            /// forwarded.
            /// </summary>
            ReadyToSendData = 7,
            /// <summary>
            /// Chunks go directly to NewRawDataReceived without touching the receive buffer.
            /// </summary>
            ForwardingData = 8,
            /// <summary>
            /// A stop request has been written; a new command is held in _commandSender until the
            /// reply or the timeout is seen.
            /// </summary>
            SendingStopRequest = 9,
            /// <summary>
            /// A TCP port was not ready, and the command waits for _portOpenTimer.
            /// </summary>
            WaitingForPortOpen = 10
        }

        /// <summary>
        /// Holds one encoded command so that it can be sent now or replayed later: after a stop
        /// request finishes, after a TCP port becomes ready, or when the instrument answers with
        /// its error sequence.
        /// </summary>
        private class CommandSender
        {
            private readonly InstrumentConnection _parent;
            /// <summary>
            /// Shown only by ToString; SendNow sets CommunicationStarted directly rather than using
            /// this value.
            /// </summary>
            private readonly ConnectionState _nextState;
            private readonly ushort _main; 
            private readonly ushort _ext1;
            private readonly ushort _ext2;

            public CommandSender(InstrumentConnection parent, ConnectionState nextState, ushort mainCommand,
                ushort extendedCommand1, ushort extendedCommand2)
            {
                _parent = parent;
                _nextState = nextState;
                _main = mainCommand;
                _ext1 = extendedCommand1;
                _ext2 = extendedCommand2;
            }

            /// <summary>
            /// Returns true when the command was written or deferred for a TCP port, and false
            /// after raising a parsing error. While the buffer is drained the state is Idle, so the
            /// data handler drops chunks that arrive in that window instead of buffering them.
            /// </summary>
            public bool SendNow()
            {
                Log.WriteLine(this, "Now sending command (stop request finished)");

                if (_parent.asyncPort.ReadyToSendReceive)
                {
                    Log.WriteLine(this, "Port is ready to send");

                    _parent.asyncPort.Standby();

                    // Rewinds the error-free byte count to the bytes of fully accepted blocks.
                    // Example: resending block 3 of 16384-byte blocks sets it to (3-1)*16384 =
                    // 32768; any other command starts from zero.
                    if (_parent.BlockDownloadInProgress && _parent.currentBlockNumber > 0)
                        _parent.totalBytesReceivedWithoutErrors =
                            (int) ((_parent.currentBlockNumber - 1)*_parent.previousExpectedDataOrBlockLength);
                    else
                        _parent.totalBytesReceivedWithoutErrors = 0;
                    _parent.State = ConnectionState.Idle;

                    // The parser compares the echo against these fields, so they must hold the
                    // command that is about to be sent.
                    _parent.mainCommand = _main;
                    _parent.extendedCommand1 = _ext1;
                    _parent.extendedCommand2 = _ext2;

                    // Six bytes: three 16-bit words in the configured command byte order.
                    byte[] commandTag = new byte[6];
                    _parent.CopyToByteArray(commandTag, 0, _parent.mainCommand, _parent.extendedCommand1, _parent.extendedCommand2);

                    int size = 0;

                    // OnParsingError switches SafeMode on, and with SafeMode set the pause before
                    // draining is 500 ms instead of 10 ms.
                    if (_parent.asyncPort.SafeMode)
                        System.Threading.Thread.Sleep(500);
                    else
                        System.Threading.Thread.Sleep(10);

                    // Clears leftover input every 500 ms while any remains, at most 20 times. The
                    // post-increment leaves size at 21 exactly when data is still present at the
                    // 21st check, so the test below fails only then or when the port is no longer
                    // ready.
                    while (_parent.receiveBuffer.Length > 0 && size++ < 20 &&
                           _parent.asyncPort != null && _parent.asyncPort.ReadyToSendReceive)
                    {
                        _parent.receiveBuffer.Clear();
                        System.Threading.Thread.Sleep(500);
                    }
                    
                    if (size <= 20 && _parent.asyncPort != null && _parent.asyncPort.ReadyToSendReceive)
                    {
                        // CommunicationStarted is set before writing so that the echo, however
                        // fast it arrives, goes through the data handler's default branch into
                        // SimpleParserLoop.
                        _parent.State = ConnectionState.CommunicationStarted;
                        _parent.asyncPort.Write(commandTag);
                        Log.WriteLine(this, "NOW ADDING COMMAND TO QUEUE");
                        Log.FlushHexCommand(this, _main, _ext1, _ext2);
                        return true;
                    }

                    // A TCP port that dropped during the drain is waited for instead of reporting
                    // a failure.
                    if (_parent.asyncPort is TcpPortWrapper)
                        return TcpIpPostponeSending();

                    // Reached when stale data kept arriving through every drain pass, or when a
                    // non-TCP port stopped being ready.
                    _parent.OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.
                        ExpectedDataNotReceived, _parent.State.ToString(),
                        "Instrument might still be sending some old data"));

                    return false;
                }

                Log.WriteLine(this, "Port is NOT ready");

                // A TCP port that is not ready at the start also takes the deferred path; any
                // other port type reports LinkNotEstablished.
                if (_parent.asyncPort is TcpPortWrapper)
                    return TcpIpPostponeSending();

                Log.WriteLine(this, "Port is NOT TCP/IP");

                Log.DebugWriteLine(this, "SendCommandCode skipped -- AsyncPort is closed!");

                _parent.OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.
                    LinkNotEstablished, _parent.State.ToString(),
                    "Port was closed during communication"));

                return false;
            }

            /// <summary>
            /// Returns true because the command counts as queued. TryToSendCommandCode stores this
            /// sender once it sees WaitingForPortOpen, and _portOpenTimer_TimeExpired replays it.
            /// </summary>
            private bool TcpIpPostponeSending()
            {
                Log.DebugWriteLine(this, "TcpPortWrapper is closed, will wait until connection is reestablished");

                _parent.State = ConnectionState.WaitingForPortOpen;
                _parent._portOpenTimer.Start();

                return true;
            }

            public override string ToString()
            {
                // Prints each word as at least two hex digits. Example: main 0x1234 with
                // extensions 1 and 0 gives Command:12340100.
                return $"Command:{_main:x2}{_ext1:x2}{_ext2:x2}, NextState:{_nextState}";
            }
        }

        #endregion

        #region Derived class interface

        private ConnectionState state;
        /// <summary>
        /// Holds echo, length header and payload bytes until they are parsed or flushed; multi-byte
        /// reads from it use the command byte order chosen in the constructor.
        /// </summary>
        private BinaryQueue receiveBuffer;

        /// <summary>
        /// Set by each Try* method before Reset, because Reset and BlockDownloadInProgress read it.
        /// </summary>
        private InstrumentCommand instrumentCommand;
        private ushort mainCommand, extendedCommand1, extendedCommand2;

        /// <summary>
        /// Counts resends of the current block or command; Reset zeroes it, and so does each
        /// accepted block.
        /// </summary>
        private int retryNumber;
        /// <summary>
        /// One-based block index for block downloads and 0 otherwise. It is sent as the second
        /// extended word or, for TestSequence, as four ASCII digits.
        /// </summary>
        private ushort currentBlockNumber;
        /// <summary>
        /// One-based record index sent as the first extended word; TestSequence does not send it.
        /// </summary>
        private ushort currentRecordNumber;
        private uint _expectedDataOrBlockLength;
        /// <summary>
        /// Largest block length seen since Reset; used as the full-block size when computing the
        /// byte offset of earlier blocks.
        /// </summary>
        private uint previousExpectedDataOrBlockLength;
        /// <summary>
        /// Total record size used for progress reports; 0 turns them off.
        /// </summary>
        private int expectedRecordSize;

        /// <summary>
        /// Last deferred command, replayed after a stop request, a port-open wait or an error
        /// reply. Null until a send has been deferred.
        /// </summary>
        private CommandSender _commandSender;

        #endregion

        /// <summary>
        /// Same test as the ForwardingData property, but made through the State accessor.
        /// </summary>
        private bool ForwardData()
        {
            return State == ConnectionState.ForwardingData;
        }

        /// <summary>
        /// Convenience method that joins 3 16-bit parameters into a 6 byte array 
        /// </summary>
        /// <param name="byteArray">byte array that must have 6 free bytes starting from the selected offset</param>
        /// <param name="offset">offset in the array</param>
        /// <param name="mainCommand">16 bit value</param>
        /// <param name="extendedCommand1">16 bit value</param>
        /// <param name="extendedCommand2">16 bit value</param>
        /// <exception cref="System.NullReferenceException">If <paramref name="byteArray"/> is null.</exception>
        /// <exception cref="System.IndexOutOfRangeException">If byteArray.Length is smaller than <paramref name="offset"/> + 6</exception>
        protected void CopyToByteArray(byte[] byteArray, int offset, ushort mainCommand,
            ushort extendedCommand1, ushort extendedCommand2)
        {
            // Swapped order puts each word high byte first; otherwise the low byte comes first.
            // Example: main command 0x1234 becomes 12 34 when swapped and 34 12 otherwise.
            if (CommunicationParameters.CommandByteOrder == Connections.CommunicationParameters.ByteOrder.Swapped)
            {
                byteArray[offset] = (byte)(mainCommand >> 8);
                byteArray[offset + 1] = (byte)mainCommand;

                byteArray[offset + 2] = (byte)(extendedCommand1 >> 8);
                byteArray[offset + 3] = (byte)extendedCommand1;

                byteArray[offset + 4] = (byte)(extendedCommand2 >> 8);
                byteArray[offset + 5] = (byte)extendedCommand2;
            }
            else
            {
                byteArray[offset + 1] = (byte)(mainCommand >> 8);
                byteArray[offset] = (byte)mainCommand;

                byteArray[offset + 3] = (byte)(extendedCommand1 >> 8);
                byteArray[offset + 2] = (byte)extendedCommand1;

                byteArray[offset + 5] = (byte)(extendedCommand2 >> 8);
                byteArray[offset + 4] = (byte)extendedCommand2;
            }
        }

        #region Event NewDataReceived

        public event EventHandler<DataReceivedEventArgs> NewRawDataReceived;

        /// <summary>
        /// Exceptions from subscribers are logged and swallowed, so a throwing handler does not
        /// propagate into the port's data event.
        /// </summary>
        private void OnNewDataReceived(DataReceivedEventArgs e)
        {
            Log.DebugWriteLine(this, "Notifying clients");
            Log.DebugWriteLine(this, "State = ", state.ToString());

            var handler = NewRawDataReceived;
            if (handler != null)
            {
                try
                {
                    handler(this, e);
                }
                catch (Exception the_e)
                {
                    Log.WriteException(this, "Exception while handling OnNewDataReceived", the_e);
                }
            }

        }

        #endregion

        #region Event CommunicationError

        /// <summary>
        /// Handle errors in serial port communication (not parsing errors)
        /// </summary>
        public event EventHandler<InstrumentCommErrorEventArgs> CommunicationError;

        /// <summary>
        /// Passes port communication errors through unchanged; handler exceptions are logged, not
        /// rethrown.
        /// </summary>
        private void OnCommunicationError(InstrumentCommErrorEventArgs e)
        {
            EventHandler<InstrumentCommErrorEventArgs> handler = CommunicationError;
            if (handler != null)
            {
                try
                {
                    handler(this, e);
                }
                catch (Exception the_e)
                {
                    Log.WriteException(this, "Exception while handling InstrumentConnection.OnCommunicationError", the_e);
                }
            }
        }

        #endregion

        #region Event ParsingError

        public event EventHandler<ParsingErrorEventArgs> ParsingError;

        /// <summary>
        /// Sets Error first. In that state, for a model that echoes commands, the data handler
        /// keeps enqueuing chunks but no parser case matches them, so they stay buffered until the
        /// next send drains them.
        /// </summary>
        private void OnParsingError(ParsingErrorEventArgs e)
        {
            Log.WriteLine(this, "Parsing error, last state was " + state.ToString());
            State = ConnectionState.Error;
            if (asyncPort != null)
            {
                // SafeMode lengthens the pause SendNow takes before the next command.
                asyncPort.SafeMode = true;

                if (receiveBuffer != null && receiveBuffer.Disposed == false)
                {
                    int bytesToDump = receiveBuffer.Length;
                    Log.GetStackTrace(this, @"OnParsingError");
                    Log.DebugWriteLine(this, "Receive buffer contains ", bytesToDump.ToString(), " bytes");
                    if (bytesToDump > 0)
                    {
                        // Caps the log dump at 8192 bytes. The buffer is only peeked, so its
                        // contents remain for whatever runs next.
                        if (bytesToDump > 8192)
                            bytesToDump = 8192;
                        Log.FlushHexData(this, receiveBuffer.Peek(bytesToDump), bytesToDump,
                                         "Dumping unparsed data (first " + bytesToDump +
                                         " bytes)");
                    }
                }
            }

            EventHandler<ParsingErrorEventArgs> errorEvent = ParsingError;

            if (errorEvent != null)
            {
                try
                {
                    errorEvent(this, e);
                }
                catch (Exception the_e)
                {
                    Log.WriteException(this, "Exception while handling OnParsingError", the_e);
                }
            }
        }

        #endregion

        #region Event ReadyToSendData

        public event EventHandler ReadyToSendData;

        /// <summary>
        /// Unlike the other event raisers, this one does not catch handler exceptions, so they
        /// propagate into the code that assigned State.
        /// </summary>
        private void OnReadyToSendData(EventArgs e)
        {
            Log.DebugWriteLine(this, "Ready to send data, notifying clients");
            EventHandler handler = ReadyToSendData;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region Event BlockDownloadProgressChanged
        public event EventHandler<ProgressUpdatedEventArgs> BlockDownloadProgressChanged;

        /// <summary>
        /// Virtual so that a derived class can intercept progress; the data handler calls it only
        /// when expectedRecordSize is non-zero.
        /// </summary>
        protected virtual void OnBlockDownloadProgressChanged(ProgressUpdatedEventArgs e)
        {
            EventHandler<ProgressUpdatedEventArgs> handler = BlockDownloadProgressChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region Public interface

        /// <summary>
        /// Gets a value indicating whether block download is in progress.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if block download is in progress; otherwise, <c>false</c>.
        /// </value>
        public bool BlockDownloadInProgress
        {
            get
            {
                // Needs both a block-wise command and a model that supports partial downloads.
                // Reset separately sends block number 0 when ForceSingleBlockDownload is set.
                return ((instrumentCommand == InstrumentCommand.DownloadSingleRecordBlock ||
                         instrumentCommand == InstrumentCommand.TestSequence) &&
                         InstrumentModel.SupportsPartialBlockDownload);
            }
        }

        public CommunicationParameters CommunicationParameters
        {
            get
            {
                // An explicit cast, so a parameter object of another type throws
                // InvalidCastException.
                return (CommunicationParameters)asyncPort.CommunicationParameters;
            }
        }

        /// <summary>
        /// Assigned at the end of the constructor; most of the sending and parsing paths
        /// dereference it.
        /// </summary>
        public IInstrumentProperties InstrumentModel { get; set; }

        /// <summary>
        /// If this is set, it overrides InstrumentModel.ExpectedDataOrBlockLength.
        /// Used when we have a 64K instrument that contains THD Graph records.
        /// </summary>
        public uint ExpectedDataOrBlockLength
        {
            get
            {
                return _expectedDataOrBlockLength;
            }
            // Also raises previousExpectedDataOrBlockLength when the new value is larger. Example:
            // blocks of 16384 followed by a final block of 5000 leave it at 16384, so the offsets
            // of earlier blocks stay correct.
            set
            {
                _expectedDataOrBlockLength = value;
                if (_expectedDataOrBlockLength > previousExpectedDataOrBlockLength)
                {
                    previousExpectedDataOrBlockLength = _expectedDataOrBlockLength;
                }
            }
        }

        public int BytesReceived
        {
            get
            {
                return totalBytesReceived;
            }
        }
        public int BytesReceivedWithoutErrors
        {
            get
            {
                return totalBytesReceivedWithoutErrors;
            }
        }

        /// <summary>
        /// True when the port reported ready right after the constructor attached the handlers.
        /// </summary>
        public bool InitSuccess { get; protected set; }

        /// <summary>
        /// Each Try* method assigns the command before Reset, because Reset reads it; it then
        /// clears both byte counters and sends.
        /// </summary>
        public bool TrySendInstrumentInfoRequest()
        {
            instrumentCommand = InstrumentCommand.GetInstrumentInfo;
            Reset();
            totalBytesReceived = 0;
            totalBytesReceivedWithoutErrors = 0;
            return TryToSendCommand();
        }
        public bool TrySendRecordListRequest(int recordNumber)
        {
            instrumentCommand = InstrumentCommand.DownloadSingleRecordListEntry;
            Reset();
            totalBytesReceived = 0;
            totalBytesReceivedWithoutErrors = 0;
            // Reset zeroes currentRecordNumber, so the one-based number is set after it. Example:
            // recordNumber 0 is sent as 1.
            currentRecordNumber = (ushort)(recordNumber + 1);
            return TryToSendCommand();
        }
        public bool TrySendRecordListRequest()
        {
            instrumentCommand = InstrumentCommand.DownloadRecordList;

            Reset();

            totalBytesReceived = 0;
            totalBytesReceivedWithoutErrors = 0;

            return TryToSendCommand();
        }
        public bool TrySendRecordRequest(int recordNumber, UInt64 expectedRecordSize)
        {
            Log.WriteLine(this, "rec.no=", recordNumber.ToString(), ", exp.rec.size=", expectedRecordSize.ToString());

            // Chooses between a single complete-record request and block-wise requests. Example:
            // with partial download supported, single-block not forced and
            // AlwaysDownloadSmallRecordsInOneBlock on, a 12000-byte record uses
            // DownloadCompleteRecord and a 20000-byte record uses blocks.
            if (InstrumentModel.SupportsPartialBlockDownload == true &&
                CommunicationParameters.ForceSingleBlockDownload == false)
            {
                if (CommunicationParameters.AlwaysDownloadSmallRecordsInOneBlock &&
                    expectedRecordSize < 18000)
                    instrumentCommand = InstrumentCommand.DownloadCompleteRecord;
                else
                    instrumentCommand = InstrumentCommand.DownloadSingleRecordBlock;
            }
            else
                instrumentCommand = InstrumentCommand.DownloadCompleteRecord;

            Reset();

            totalBytesReceived = 0;
            totalBytesReceivedWithoutErrors = 0;

            // A truncating cast; a non-zero value turns on progress reporting in the data handler.
            this.expectedRecordSize = (int)expectedRecordSize;

            currentRecordNumber = (ushort)(recordNumber + 1);

            return TryToSendCommand();
        }

        /// <summary>
        /// The record number is fixed at 0 and stored as 1, but TryToSendCommand encodes only the
        /// block number for this command.
        /// </summary>
        public bool TryTestSequenceDownload(UInt64 expectedRecordSize)
        {
            const int recordNumber = 0;
            Log.WriteLine(this, "rec.no=", recordNumber.ToString(), ", exp.rec.size=", expectedRecordSize.ToString());

            instrumentCommand = InstrumentCommand.TestSequence;
           
            Reset();

            totalBytesReceived = 0;
            totalBytesReceivedWithoutErrors = 0;

            this.expectedRecordSize = (int)expectedRecordSize;
            currentRecordNumber = (ushort)(recordNumber + 1);
 
            return TryToSendCommand();
        }

        /// <summary>
        /// Call this from the client code to dispose of the object
        /// should close the connection as well
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only moves to Idle and unhooks the port events; the port itself is not closed or
        /// disposed here, and the disposing flag is only logged.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Log.DebugWriteLine(this, "Dispose(", disposing.ToString(), ")");
            State = ConnectionState.Idle;
            try
            {
                if (asyncPort != null)
                    DetachHandlers();

                Log.DebugWriteLine(this, "Port closed");

                Log.DebugWriteLine(this, "Shutdown successful");
            }
            catch (Exception e)
            {
                Log.WriteException(this, e);
            }
        }

        ~InstrumentConnection()
        {
            Log.DestructorStarted(this);
            // Dispose(false) still reaches the port to detach the handlers.
            Dispose(false);
            Log.ObjectDisposed(this);
        }

        public virtual void Standby()
        {
            Log.DebugWriteLine(this, "Connection standby requested");
            // Delegates to the port and leaves the connection state as it is.
            asyncPort.Standby();
        }

        #endregion

        private void AttachHandlers()
        {
            // DetachHandlers removes these same three delegates, so the two lists must stay in
            // step.
            asyncPort.DataReceived += asyncPort_NewRawDataReceived;
            asyncPort.CommunicationError += asyncPort_CommunicationError;
            asyncPort.Timeout += asyncPort_Timeout;
        }

        private void DetachHandlers()
        {
            asyncPort.DataReceived -= asyncPort_NewRawDataReceived;
            asyncPort.CommunicationError -= asyncPort_CommunicationError;
            asyncPort.Timeout -= asyncPort_Timeout;
        }

        public InstrumentConnection(PortWrapper portWrapper, IInstrumentProperties instModel)
        {
            // Order matters: the port is assigned before CommunicationParameters is read for the
            // buffer, and InstrumentModel is assigned last, so nothing earlier may depend on it.
            // An exception while attaching handlers is logged and rethrown.
            Log.ConstructorStarted(this);

            InitSuccess = false;

            asyncPort = portWrapper;

            // The echo is checked in the byte order the commands are sent in.
            receiveBuffer = new BinaryQueue(1024, (BinaryQueue.ByteOrder)(int)CommunicationParameters.CommandByteOrder);
            Log.DebugWriteLine(this, "Attaching event handlers here");

            State = ConnectionState.Idle;

            // Created and then stopped, so the timer runs only while a TCP send is postponed.
            _portOpenTimer = new WatchdogTimer(20000);
            _portOpenTimer.TimeExpired += _portOpenTimer_TimeExpired;
            _portOpenTimer.Stop();

            InitSuccess = false;
            try
            {
                AttachHandlers();
                InitSuccess = asyncPort.ReadyToSendReceive;
            }
            catch (Exception e)
            {
                Log.WriteException(this, "SerialPort.Open() failed during InstrumentConnection initialization.", e);
                throw;
            }
            Log.InitSuccess(this, InitSuccess);

            InstrumentModel = instModel;
        }

        private void _portOpenTimer_TimeExpired(object sender, EventArgs e)
        {
            // Handles each expiry once. If the connection is still waiting, SendNow tries again
            // and may start the timer again when the TCP port is still not ready.
            Log.WriteLine(this, "Port open timer retrying");
            _portOpenTimer.Stop();
            Log.WriteLine(this, "State is ", State.ToString(), ", command sender ", _commandSender == null ? "null" : _commandSender.ToString());
            if (State == ConnectionState.WaitingForPortOpen && _commandSender != null)
                _commandSender.SendNow();
        }

        private void Reset()
        {
            // Clears per-command progress. Block-wise commands start at block 1 unless
            // ForceSingleBlockDownload is set, in which case block 0 is sent.
            retryNumber = 0;
            currentRecordNumber = 0;
            previousExpectedDataOrBlockLength = 0;
            _expectedDataOrBlockLength = 0;

            if ((instrumentCommand == InstrumentCommand.DownloadSingleRecordBlock ||
                instrumentCommand == InstrumentCommand.TestSequence) &&
                this.CommunicationParameters.ForceSingleBlockDownload == false)
                currentBlockNumber = 1;
            else
                currentBlockNumber = 0;
        }

        private bool TryToSendCommand()
        {
            // TestSequence replaces the record and block words with the block number as four ASCII
            // digits. Example: block 12 gives "0012", bytes 0x30 0x30 0x31 0x32, so the extension
            // words are 0x3030 and 0x3132.
            if (instrumentCommand == InstrumentCommand.TestSequence)
            {
                string recBlkSimple = currentBlockNumber.ToString("0000");
                byte[] recBlkSimpleArr = Encoding.ASCII.GetBytes(recBlkSimple);

                ushort recBlkSimpleMain = (ushort) ((recBlkSimpleArr[0] << 8) | (recBlkSimpleArr[1]));
                ushort recBlkSimpleExt1 = (ushort) ((recBlkSimpleArr[2] << 8) | (recBlkSimpleArr[3]));

                return TryToSendCommandCode(InstrumentModel.GetCommandCode(instrumentCommand), 
                    recBlkSimpleMain, recBlkSimpleExt1);
            }
            return TryToSendCommandCode(InstrumentModel.GetCommandCode(instrumentCommand),
                currentRecordNumber, currentBlockNumber);
        }

        private bool TryToSendCommandCode(ushort mainCommand, ushort extendedCommand1, ushort extendedCommand2)
        {
            var commandSender = new CommandSender(this, ConnectionState.CommunicationStarted, mainCommand,
                extendedCommand1, extendedCommand2);

            // While a stop request is pending, the command is only stored and true is returned;
            // SimpleParserLoop sends it once the stop reply or the timeout is seen.
            if (State == ConnectionState.SendingStopRequest)
            {
                Log.WriteLine(this, "Connection is in 'SendingStopRequest' state. This command will be saved for later.");
                _commandSender = commandSender;
                return true;
            }

            var result = commandSender.SendNow();

            // A sender that ended in WaitingForPortOpen is kept so that the timer can replay it.
            if (State == ConnectionState.WaitingForPortOpen)
                _commandSender = commandSender;

            return result;
        }

        #region Event Handlers

        void asyncPort_CommunicationError(object sender, InstrumentCommErrorEventArgs e)
        {
            Log.WriteLine(this, "asyncPort_CommunicationError!");
            OnCommunicationError(e);
        }

        void asyncPort_NewRawDataReceived(object sender,DataReceivedEventArgs e)
        {
            // Entry point for all port data: it counts bytes, routes the chunk by state and then
            // reports progress.
            Log.DebugWriteLine(this, "AsyncPort.NewRawDataReceived handler ====================================");

            if (e.DataReceived == null)
                return;

            totalBytesReceived += e.DataReceived.Length;
            totalBytesReceivedWithoutErrors += e.DataReceived.Length;

            switch (State)
            {
                // are we forwarding received data?
                case ConnectionState.ForwardingData:
			        OnNewDataReceived(e);
					break;

                // are we parsing protocol frames?
                case ConnectionState.ReadyToSendData:
                    SendBufferOrForwardData(e);
			        break;
                
                // We are downloading a block into the receive buffer
                case ConnectionState.DownloadingSingleBlock:
                    receiveBuffer.Enqueue(e.DataReceived);
                    DownloadSingleBlockData();
                    break;

                case ConnectionState.Idle:
                    // do nothing, wait for user to click on traffic switch or something
                    break;

                // We are in a protocol frame, so we are parsing.
                default:
                    // Without an echo there is no header to parse, so the state jumps straight to
                    // block download or to flushing.
                    receiveBuffer.Enqueue(e.DataReceived);
                    if(InstrumentModel.ReturnsCommandEcho)
                        SimpleParserLoop();
                    else if (BlockDownloadInProgress) State = ConnectionState.DownloadingSingleBlock;
                    else State = ConnectionState.ReadyToSendData;

                    // Flushes what the parser left over, such as payload after the header, once
                    // the parser has reached ReadyToSendData.
                    if (State == ConnectionState.ReadyToSendData)
                        SendBufferOrForwardData(null);
                    break;
            }

            if (expectedRecordSize != 0)
            {
                // Estimates progress as the bytes buffered plus the full blocks already done.
                // Example: block 3 of 16384-byte blocks with 1000 bytes buffered gives 1000 +
                // 2*16384 = 33768, which is 0.675 of a 50000-byte record. In ForwardingData the
                // error-free count is used instead.
                int howMuchHaveBeenDownloaded = 
                    receiveBuffer.Length + ((currentBlockNumber - 1) * (int)previousExpectedDataOrBlockLength);
                if (State == ConnectionState.ForwardingData)
                    howMuchHaveBeenDownloaded = totalBytesReceivedWithoutErrors;

                OnBlockDownloadProgressChanged(new ProgressUpdatedEventArgs(howMuchHaveBeenDownloaded / (float)expectedRecordSize, expectedRecordSize, totalBytesReceivedWithoutErrors));
            }
        }

        void asyncPort_Timeout(object sender, EventArgs e)
        {
            // Idle and ForwardingData ignore timeouts. During a block download the same block is
            // requested again until the retry limit is reached; otherwise a timeout is reported
            // only while the port is running.
            switch (state)
            {
                case ConnectionState.Idle:
                case ConnectionState.ForwardingData:
                    break;

                default:
                    if (BlockDownloadInProgress)
                    {
                        if (retryNumber < MaxNumberOfRetries)
                        {
                            Log.WriteLine(this, "TIMEOUT!!! Retrying.");
                            retryNumber++;
                            TryToSendCommand();
                        }
                        else
                        {
                            Log.WriteLine(this, "MAX Number of retries reached -- communication error!");
                            OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.Timeout, State.ToString(),
                                "Timeout while downloading block " + currentBlockNumber.ToString()));
                        }
                    }
                    else if (asyncPort.IsRunning)
                    {
                        Log.WriteLine(this, "Timeout -- not downloading blocks, not forwarding.. Parser should restart download.");
                        OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.Timeout, State.ToString(), "Timeout "));
                    }
                    break;
            }
        }

        private void DownloadSingleBlockData()
        {
            Log.DebugWriteLine(this, "BytesDownloaded: ", receiveBuffer.Length.ToString());
            // Waits until the block and its two-byte CRC are buffered. Example: a length of 16384
            // needs 16386 bytes, and the CRC of the first 16384 must match the last two bytes; for
            // TestSequence, ending in "AA" is accepted instead.
            if ((receiveBuffer.Length >= (_expectedDataOrBlockLength + 2)))
            {
                ushort dataLength = (ushort)_expectedDataOrBlockLength;
                ushort crc = Conversion.GetCRC16(receiveBuffer.Peek(dataLength));
                if ((instrumentCommand == InstrumentCommand.TestSequence && receiveBuffer.EndsWith("AA")) || 
                    (receiveBuffer.EndsWith(crc)))
                {
                    Log.DebugWriteLine(this, "CRC ok");

                    // Drops the two check bytes so that subscribers get payload only.
                    receiveBuffer.TrimEnd(2);

                    SendBuffer();
					// A full 0x4000-byte block means more may follow, so the next block is
					// requested; a shorter block ends the record and is followed by the end
					// marker.
					if (_expectedDataOrBlockLength >= 0x4000)
					{
						Log.DebugWriteLine(this, "Must download another block");
						currentBlockNumber++;
						retryNumber = 0;
						State = ConnectionState.CommunicationStarted;
						TryToSendCommand();
					}
					else
					{
						Log.DebugWriteLine(this, "Finished downloading");
						State = ConnectionState.Idle;
                        receiveBuffer.Enqueue(END_RECORD_DUMMY_CRC);
						SendBuffer();
					}
                }
                else
                {
                    // A bad CRC resends the same block, and SendNow clears the buffer before
                    // writing.
                    if (retryNumber < MaxNumberOfRetries)
                    {
                        Log.DebugWriteLine(this, "CRC NOT OK!!! Retrying.");
                        retryNumber++;
                        TryToSendCommand();
                    }
                    else
						OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.CrcFailed, State.ToString(),
                            "CRC Error in block " + currentBlockNumber.ToString()));
                }
            }
        }

        private void SimpleParserLoop()
        {
            Log.DebugWriteLine(this, "SimpleParserLoop enter");

            // Repeats while a pass changes the state and stops as soon as one does not, which
            // means more data is needed. Because the comparison starts from Idle, the loop does
            // not run at all if the state is already Idle.
            ConnectionState loop = ConnectionState.Idle;
            while (State != loop)
            {
                loop = State;

                switch (State)
                {
                    #region ParserState.SendingStopRequest
                    case ConnectionState.SendingStopRequest:

                        bool queueIsEmpty = receiveBuffer.Length == 0;

                        // The 10-second limit is checked only when this loop runs, that is, when
                        // new data arrives.
                        bool time_elapsed = (DateTime.Now - _stopReqSent).TotalSeconds > 10;

                        // received answer from instrument, proceed with sending command
                        if (receiveBuffer.Length >= 6 || (queueIsEmpty && time_elapsed))
                        {
                            // Discards everything before the error sequence the instrument sends
                            // as its answer.
                            receiveBuffer.SkipUntil(new byte[] {27, 27, 101, 114, 114, 33});

                            // received answer from instrument, proceed with sending command
                            if ((receiveBuffer.StartsWith(new byte[] { 27, 27, 101, 114, 114, 33 }))
                                || (queueIsEmpty && time_elapsed))
                            {
                                Log.WriteLine(this, "Stop request done");
                                receiveBuffer.Clear();
                                State = ConnectionState.Idle;
                                // Resumes the command that TryToSendCommandCode saved, if there is
                                // one.
                                _commandSender?.SendNow();
                                break;
                            }
                        }
                            
                        // we are waiting for answer for too long, but the instrument had never
                        // stopped before, so it never replied...
                        if (!queueIsEmpty && time_elapsed)
                        {
                            // Resends the stop request, which restarts the 10-second window, and
                            // then reports the failure, which sets Error.
                            SendStopRequest();
                            OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.
                                                                         ErrorType.
                                                                         InstrumentDidNotStopOnRequest,
                                                                     State.ToString(), 
                                                                     "Instrument is not connected, or is sending some old data"));
                        }

                        break;
                    #endregion
                    case ConnectionState.CommunicationStarted:
                        if (receiveBuffer.Length >= 6) // 3 x 16 bit commands
                        {

                            // Anchors on the main command word; the extended words must follow it
                            // directly, otherwise a four-character status reply is looked for.
                            if (receiveBuffer.SkipIfStartsWithCommand(mainCommand))
                            {
                                if (receiveBuffer.Length >= 4)
                                {
                                    // we received first 3 commands, check for last 3
                                    if (receiveBuffer.SkipIfStartsWithCommand(extendedCommand1, extendedCommand2))
                                    {
                                        State = ConnectionState.ExtCommandEchoReceived;
                                    }
                                    else if (receiveBuffer.SkipIfStartsWith("NORE"))
                                    {
                                        Log.DebugWriteLine(this, "Instrument Replied: No records in memory");
                                        OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.InstrumentEmpty));
                                    }
                                    else if (receiveBuffer.SkipIfStartsWith("BUSY"))
                                    {
                                        Log.DebugWriteLine(this, "Instrument Replied: Busy");
                                        OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.InstrumentBusy));
                                    }
                                    else if (receiveBuffer.SkipIfStartsWith("ERR!"))
                                    {
                                        Log.DebugWriteLine(this, "Instrument Replied: Unknown command");
                                        OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.InstrumentErr));
                                    }
                                    else
                                    {
                                        // Anything else after a matched main word is treated as
                                        // leftover output from an earlier exchange.
                                        OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ExpectedDataNotReceived, 
                                            State.ToString(), "Instrument might still be sending some old data"));
                                    }

                                }
                            }
                            else if (receiveBuffer.StartsWith(new byte[] { 27, 27, 101, 114, 114, 33 }))
                            {
                                // ESC ESC e r r !
                                receiveBuffer.Skip(6);
                                Log.WriteLine(this, "Received 0x1B 0x1B ERR, repeating command");
                                // The whole buffer is cleared before the saved sender, if any, is
                                // sent again, so SendNow starts from an empty queue.
                                receiveBuffer.Clear();
                                State = ConnectionState.Idle;
                                _commandSender?.SendNow();
                            }
                            else
                            {
                                // Discards leading bytes up to the next occurrence of the main
                                // command word to resynchronise on stale data.
                                receiveBuffer.SkipUntil(mainCommand);
                            }
                        }

						break;
                    
                    case ConnectionState.ExtCommandEchoReceived:

                        {
                            // The info reply has no length header, so the data is flushed as it is
                            // and the loop is left immediately.
                            if (instrumentCommand == InstrumentCommand.GetInstrumentInfo)
                            {
                                State = ConnectionState.ReadyToSendData;
                                return;
                            }

                            Log.DebugWriteLine(this,
                                               "Detected instrument: " + InstrumentModel.FriendlyName +
                                               ", data length should be: " +
                                               InstrumentModel.GetLengthType(instrumentCommand));

                            if (instrumentCommand == InstrumentCommand.TestSequence)
                            {
                                // TestSequence has no length header and always uses full
                                // 0x4000-byte blocks.
                                ExpectedDataOrBlockLength = 0x4000;
                                State = ConnectionState.LengthReceived;
                            }
                            else
                            {
                                // Reads the length prefix in the width the model gives. If it is
                                // not fully buffered yet, the state stays and the loop exits until
                                // more data arrives; any other width throws into the port's data
                                // event.
                                switch (InstrumentModel.GetLengthType(instrumentCommand))
                                {
                                    case TypeCode.UInt16:
                                        if (Read16BitLength())
                                            State = ConnectionState.LengthReceived;
                                        break;
                                    case TypeCode.UInt32:
                                        if (Read32BitLength())
                                            State = ConnectionState.LengthReceived;
                                        break;
                                    default:
                                        throw new ArgumentException("Length data type must be UInt16 or UInt32");
                                }
                            }
                        }
                        break;

                    case ConnectionState.LengthReceived:

                        Log.DebugWriteLine(this, "Block/Record length: ", ExpectedDataOrBlockLength.ToString());
                        if (BlockDownloadInProgress)
                        {
                            // A zero block length during a block download means the record is
                            // complete, so the end marker is sent and the loop returns.
                            if (ExpectedDataOrBlockLength > 0)
								State = ConnectionState.DownloadingSingleBlock;
							else
							{
								Log.DebugWriteLine(this, "Finished downloading");
								State = ConnectionState.Idle;
                                receiveBuffer.Enqueue(END_RECORD_DUMMY_CRC);
								SendBuffer();
								return;
							}
                        }
                        else
                        {
                            // Non-block commands hand the payload to subscribers through the data
                            // handler's flush.
                            State = ConnectionState.ReadyToSendData;
                        }
                        break;

                    case ConnectionState.DownloadingSingleBlock:
                        // The state changes only after a whole block has been handled, so the loop
                        // exits while it waits for more bytes.
                        DownloadSingleBlockData();
                        break;
                }
            }
            Log.DebugWriteLine(this, "SimpleParserLoop END");
        }

        private bool Read32BitLength()
        {
            uint returnVal = 0;
            // Both length readers dequeue in the buffer's byte order and store through the
            // property, so the full-block maximum is updated as well.
            if (receiveBuffer.TryToDequeue(ref returnVal))
            {
                ExpectedDataOrBlockLength = returnVal;
                return true;
            }

            return false;
        }

        private bool Read16BitLength()
        {
            ushort returnVal = 0;
            if (receiveBuffer.TryToDequeue(ref returnVal))
            {
                ExpectedDataOrBlockLength = returnVal;
                return true;
            }

            return false;
        }

        protected void SendBufferOrForwardData(DataReceivedEventArgs e)
        {
            Log.DebugWriteLine(this,"SendBufferOrForwardData");

            // With no subscriber, the data stays buffered and the state does not change, so it can
            // be flushed once a subscriber is attached.
            if (NewRawDataReceived == null)
            {
                Log.WriteLine(this, "WARNING !!! Data was received but nobody is handling the NewDataReceived event! Data will be buffered, state will not change.");
                if (e != null)
                    receiveBuffer.Enqueue(e.DataReceived);
                return;
            }

            // With an empty buffer the connection switches to direct forwarding; otherwise the new
            // chunk is appended and the whole buffer goes out as one chunk.
            if (receiveBuffer.Length == 0)
            {
                State = ConnectionState.ForwardingData;
                Log.DebugWriteLine(this, "Length == 0, forwarding");
                if(e != null)
                    OnNewDataReceived(e);
            }
            else
            {
                if (e != null)
                {
                    Log.DebugWriteLine(this, "Length != 0, enqueuing");
                    receiveBuffer.Enqueue(e.DataReceived);
                }
                SendBuffer();

                // Subscribers run inside SendBuffer and may start a new command or raise an error.
                // Switching to ForwardingData only outside those states leaves such a change in
                // place.
                if (receiveBuffer.Length == 0 &&
                    State != ConnectionState.CommunicationStarted &&
                    State != ConnectionState.Idle &&
				    State != ConnectionState.Error)
                {
                    State = ConnectionState.ForwardingData;
                }

            }
        }

        protected void SendBuffer()
        {
            // Sends the whole buffer as a single event and so empties it; an empty buffer sends
            // nothing.
            if (receiveBuffer.Length > 0)
            {
                Log.DebugWriteLine(this, "SendBuffer");
				byte[] dataToSend = null;
                if (receiveBuffer.TryToDequeue(ref dataToSend, receiveBuffer.Length))
                {
                    OnNewDataReceived(new DataReceivedEventArgs(dataToSend));
                }
            }
        }

        #endregion

        public int WatchdogTime
        {
            get
            {
                return asyncPort.WatchdogTimeMs;
            }
        }

        /// <summary>
        /// Convenience method -- calls SendStopRequest and Dispose
        /// </summary>
        public void Close()
        {
            // The stop request goes out while the handlers are still attached, and Dispose
            // follows.
            SendStopRequest();
            Dispose();
        }

        /// <summary>
        /// Time of the last stop request; it starts at construction time.
        /// </summary>
        private DateTime _stopReqSent = DateTime.Now;

        private object communicationStartup = new object();

        /// <summary>
        /// Standard PWVW stop request is ESC ESC ESC ESC ESC ESC. This method sends it to the instrument.
        /// </summary>
        public void SendStopRequest()
        {
            // Nothing is written when the connection is Idle or the port is not running. Otherwise
            // the time and the state are set before the write, so the reply is parsed in the
            // SendingStopRequest case. A failed write is ignored and leaves that state set.
            Log.WriteLine(this, "Sending stop request (escape sequence)");
            // only send stop request if the instrument is downloading or streaming or whatever

            if (state != ConnectionState.Idle && asyncPort.IsRunning)
            {
                try
                {
                    _stopReqSent = DateTime.Now;
                    State = ConnectionState.SendingStopRequest;
                    asyncPort.Write(_stopRequest);
                }
                catch
                {
                }
            }
        }

        #region ToString override

        public override string ToString()
        {
            // Appends the short instance ID so that log lines can be matched to this connection.
            return base.ToString() +
                   ", ID=" + Id;
        }
        #endregion

    }
}
