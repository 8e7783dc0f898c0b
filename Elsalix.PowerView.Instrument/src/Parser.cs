/*
 * Downloads and parses data from a connected instrument. Each public Start method records the
 * command, resets the retry count and calls a Try method. The Try method clears the receive
 * buffer, sends a request through InstrumentConnection and, if the request is accepted, sets the
 * parser state and starts the async processor. Incoming bytes are queued only after the connection
 * signals that length info is ready, and each main-loop pass runs one subclass-defined state
 * transition while bytes are buffered. Progress and watchdog stalls are turned into events.
 * OnParsingError may retry the last command, for up to three attempts in total, before listeners
 * are told; Dispose detaches handlers and releases the buffer.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Common.Fourier;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Abstract base: a subclass supplies the actual byte parsing through SingleStateTransition and
    /// any format-specific setup through InitializeNativeData, while this class handles requests,
    /// buffering, progress, retries and error reporting.
    /// </summary>
    abstract public class Parser : AsyncProcessor, IParser
    {
        #region Fields

        /// <summary>
        /// Idle and Error are the two states in which MainLoopBody does no parsing work. The field
        /// is volatile so that the loop and the event handlers read the latest written value.
        /// </summary>
        volatile private ParserState _state = ParserState.Idle;
        /// <summary>
        /// Holds the Started state matching the last public Start call; it is used as a command
        /// code so that OnParsingError knows which Try method to run again.
        /// </summary>
        protected ParserState LastReceivedCommand;
        /// <summary>
        /// Gates buffering: every Try method clears it before sending a request, and the
        /// ReadyToSendData event sets it, so bytes delivered in between are not queued.
        /// </summary>
        volatile bool _lengthInfoReceived;
        protected IntermediateData[] PqIntermediateDataList;
        protected PQDataSingleRecord PqDataSingleRecord;
        /// <summary>
        /// Big-endian queue created in Initialize. Dispose sets it to null, which MainLoopBody
        /// treats as an error while a download is active.
        /// </summary>
        protected BinaryQueue ReceiveBuffer;
        protected IntermediateData PqIntermediateData;
        protected IRecordEntryInfo CurrentRecordEntryInfo;
        /// not always used
        protected BaseStructs ParserStructs;
        // this should not be recreat ed each time parser is started, thats why it is here
        protected readonly StateData StateData;
        /// <summary>
        /// Set to null by Dispose, after its event handlers have been detached.
        /// </summary>
        protected InstrumentConnection InstrumentConnection;
        protected volatile bool ExternalStopRequest;

        //what percent of download done
        private float _progress;
        //what percent of download done, value from previous progressing chage
        private float _previousProgress;
        //how much of block is dowloaded - IC stuff
        private float _blockDataDownloadProgress;
        /// <summary>
        /// Last byte counts reported by a block progress event; _totalBytesExpected also decides
        /// whether OnParsingError may retry.
        /// </summary>
        private long _actualBytesDownloaded;
        private long _totalBytesExpected;
        /// <summary>
        /// Counts attempts, not just repeats: each Try method increments NumberOfRetries before
        /// sending, so the first attempt already makes it 1. With 3 here, an error is retried after
        /// attempts 1 and 2 only.
        /// </summary>
        private const int MaxNumberOfRetries = 3;
        protected int NumberOfRetries = 0;
        // True while the last FlashDownloadStarted command came from StartTestSequenceDownload.
        private bool _testSequenceRequested;

        #endregion

        #region Abstract Methods
        /// <summary>
        /// One single incremental state transition in running process
        /// </summary>
        abstract protected void SingleStateTransition();

        /// <summary>
        /// Called last in the constructor, when StateData and its instrument details are already
        /// set.
        /// </summary>
        abstract protected void InitializeNativeData();
        #endregion Abstract Methods

        #region Constructor

        /// <summary>
        /// Order matters: the connection must exist before Initialize, because AttachHandlers
        /// subscribes to its events. StateData is filled before InitializeNativeData so the
        /// subclass can use it.
        /// </summary>
        public Parser(InstrumentProperties instProperties, PortWrapper port) : base("Parser")
        {
            Log.ConstructorStarted(this);
            InstrumentConnection = new InstrumentConnection(port, instProperties);
            base.Standby();
            Initialize();
            StateData = new StateData();
            StateData.DataProcessing = DataProcessing.CreateFrom(instProperties.PQInstrumentDefinition);
            StateData.ConnectedInstrument = instProperties;
            InitializeNativeData();
        }

        #endregion Constructor

        #region Override Methods and Properties

        /// <summary>
        /// Override of AsyncProccess.MainLoopBody to update progress
        /// and trigger data parsing
        /// </summary>
        protected override void MainLoopBody()
        {
            //get length of the buffer so we can see if it changes
            var currentBufferLength = ReceiveBuffer.Length;

            // With an empty buffer no transition runs, but the buffer-length watchdog check below
            // still happens.
            if(currentBufferLength != 0)
            {
                try
                {
                    //if data is available and we are not in idle or error state
                    if (!IsIdle && !IsError)
                    {
                        // Exactly one incremental step per pass. Progress is updated only if that
                        // step left the parser in an active state.
                        SingleStateTransition();
                        if(!IsError && !IsIdle)
                            UpdateProgress();
                    }
                }
                catch(Exception ex)
                {
                    var msg = @"Exception: " + ex.Message + @", source: " + ex.Source;
                    if(ex.InnerException?.Message != null)
                        msg = msg + @"Inner: " + ex.InnerException.Message;

                    Log.DebugWriteLine(this, @"Main Parser Loop: ", msg);
                    Log.WriteException(this, @"Main Parser Loop", ex);
                    // Any exception from the step becomes a ParserException error tagged with the
                    // current state name; OnParsingError may then restart the download instead of
                    // reporting it.
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ParserException, EnumHelper<ParserState>.ToString(State), ex.Message));
                }
                finally
                {
                    // OnParsingError always sets Error before it tries a retry, and a successful
                    // retry replaces it with a Started state. So the processor is stopped here
                    // only when the step ended in Error or no retry took effect.
                    if (IsError)
                    {
                        Log.WriteLine(this, "Error state, stopping Parser");
                        StopAsyncProcessor();
                    }
                }
            }

            //Check for Error State since it can occur as a result of SingleStateTransition
            // or if ReceiveBuffer was cleared
            if (ReceiveBuffer == null && State != ParserState.Idle)
            {
                // ReceiveBuffer is null only after Dispose, so an active parser with no buffer can
                // only end in Error.
                State = ParserState.Error;
            }

            //if error then finish this loop
            if(IsError || IsIdle)
                return;

            try
            {
                // Compares against the length taken before the step, so both new incoming bytes
                // and bytes consumed by the step count as activity. For example, 100 bytes before
                // and 60 after (40 parsed) resets the watchdog.
                if (ReceiveBuffer.Length != currentBufferLength)
                {
                    Log.DebugWriteLine(this, @"Receive buffer length: " , ReceiveBuffer.Length.ToString());
                    ResetWatchdogTimer();
                }
            }
            catch(Exception ex)
            {
                Log.WriteException(this, @"After main body", ex);
            }

        }

        /// <summary>
        /// Only Error asks the processor to stop; Idle does not, and MainLoopBody simply does
        /// nothing then.
        /// </summary>
        protected override bool ShouldStopRunning
        {
            get
            {
                return IsError;
            }
        }

        /// <summary>
        /// Only an active parser whose connection is null or forwarding data is stopped here. An
        /// empty buffer is reported as a plain Timeout, and leftover unparsed bytes as
        /// ExpectedDataWasNotReceived; OnParsingError does not send a stop request for either type.
        /// </summary>
        protected override void OnWatchdogTimeout()
        {
            //custom actions to do on watchdog timeout
            if(!IsError && ! IsIdle)
            {
                if((InstrumentConnection == null) ||
                    (InstrumentConnection != null && InstrumentConnection.ForwardingData))
                {
                    //stop parsing
                    StopAsyncProcessor();

                    if(ReceiveBuffer.Length == 0)
                    {
                        Log.DebugWriteLine(this, @"Communication Timeout");
                        OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.Timeout));
                    }
                    else
                    {
                        Log.DebugWriteLine(this, @"Expected data was not received");
                        OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ExpectedDataWasNotReceived));
                    }
                    return;
                }
            }
            // Reached when the parser is idle or in error, or when the connection is not
            // forwarding data; nothing is raised then.
            Log.DebugWriteLine(this, @"Watchdog timeout in parser, but error was not triggered");
        }

        /// <summary>
        /// Uses the connection's watchdog time when there is a connection. If reading it throws,
        /// the parser is put into Error and the 4000 ms default is returned.
        /// </summary>
        public override int WatchdogTimeMs
        {
            get
            {
                int watchDogVal = 4000;
                try
                {
                    if (InstrumentConnection != null)
                        watchDogVal = InstrumentConnection.WatchdogTime;
                }
                catch (Exception ecx)
                {
                    Log.WriteException(this, ecx);
                    State = ParserState.Error;
                    watchDogVal = 4000;
                }
                return watchDogVal;
            }
        }

        /// <summary>
        /// The setter logs only real changes, so repeated assignments of the same state leave no
        /// log entry.
        /// </summary>
        protected ParserState State
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    Log.PropertyChanged(this, @"State", EnumHelper<ParserState>.ToString(value));
                }
            }
        }

        public bool LengthInfoReceived
        {
            get
            {
                return _lengthInfoReceived;
            }
            set
            {
                _lengthInfoReceived = value;
            }
        }

        #endregion

        #region Events-Handling
        /// <summary>
        /// Receiving the new data from instrument 
        /// </summary>
        private void instrumentConnection_NewRawDataReceived(object sender, DataReceivedEventArgs e)
        {

            // Bytes that arrive before the length-info event has set _lengthInfoReceived are
            // logged and not added to the buffer.
            Log.DebugWriteLine(this, @"Parser received data from inst.connection");

            if(_lengthInfoReceived)
                ReceiveBuffer.Enqueue(e.DataReceived);
            else
            {
                Log.DebugWriteLine(this, @"But length info not received yet !!!!");
            }
        }

        /// <summary>
        /// Communication error event handler
        /// </summary>
        private void instrumentConnection_CommunicationError(object sender, InstrumentCommErrorEventArgs e)
        {
            OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.CommunicationError));
        }

        /// <summary>
        /// Parsing error event handler
        /// </summary>
        private void instrumentConnection_ParsingError(object sender, ParsingErrorEventArgs e)
        {
            OnParsingError(e);
        }

        /// <summary>
        /// Getting the LengthInfo --> data length
        /// </summary>
        private void instrumentConnection_ReadyToSendData(object sender, EventArgs e)
        {
            Log.DebugWriteLine(this, @"Length info received");
            _lengthInfoReceived = true;
        }
        
        /// <summary>
        /// Mirrors the connection's byte counts into StateData so UpdateProgress can compute a
        /// ratio. For example, 10000 bytes expected and 2500 downloaded gives RemainingDataLength
        /// 7500.
        /// </summary>
        private void instrumentConnection_BlockDownloadProgressChanged(object sender, ProgressUpdatedEventArgs e)
        {
            Log.DebugWriteLine(this, @"instrumentConnection_BlockDownloadProgressChanged, blockDataDlPrg=", e.Progress.ToString("0.000"));
            _blockDataDownloadProgress = e.Progress;
            _actualBytesDownloaded = e.ActualBytesDownloaded;
            _totalBytesExpected = e.TotalBytesToDownload;
            StateData.TotalExpectedData = (uint)e.TotalBytesToDownload;
            StateData.RemainingDataLength = (uint) (StateData.TotalExpectedData - _actualBytesDownloaded);
            if (IsError)
                Log.DebugWriteLine(this, @"Parser is in error state currently");
            else
            {
                UpdateProgress();
                ResetWatchdogTimer();
            }
        }

        /// <summary>
        /// Clears the current progress counters only; _previousProgress and _totalBytesExpected
        /// keep their values.
        /// </summary>
        private void ResetProgress()
        {
            _blockDataDownloadProgress = 0f;
            _actualBytesDownloaded = 0;
            Progress = 0f;
        }

        /// <summary>
        /// Update download transfer progress
        /// </summary>
        protected void UpdateProgress()
        {
            // In these two states all data is in, so completion (1) is reported on every call
            // without the change check below.
            if (State == ParserState.RecordRequestAllDataReceived || State == ParserState.RecordListRequestDataReceived) {
                OnProgressChanged(new ProgressUpdatedEventArgs(1, _totalBytesExpected, this._actualBytesDownloaded));
            } else {
                float progress = 0;
                var connection = InstrumentConnection;
                if (StateData.TotalExpectedData > 0)
                {
                    // Fraction of the expected data already accounted for. For example, total 1000
                    // and remaining 250 gives 0.75.
                    progress = (float)(StateData.TotalExpectedData - StateData.RemainingDataLength) / StateData.TotalExpectedData;
                }
                else
                {
                    progress = 0f;
                }
                if (connection != null && connection.BlockDownloadInProgress)
                {
                    // During a block download the data ratio is averaged with the block progress.
                    // For example, 0.75 and 0.5 give 0.625.
                    progress += _blockDataDownloadProgress;
                    progress = progress / (float)2.0;
                }

                // A zero or negative result resets the counters instead of storing it.
                if (progress > 0)
                {
                    Progress = progress;
                }
                else
                {
                    ResetProgress();
                }

                // The event is raised only when progress moved by more than 0.0001 since the last
                // report. A value above 1 is clamped to 1 before it is reported and remembered.
                if (Math.Abs(Progress - _previousProgress) > 0.0001)
                {
                    Log.DebugWriteLine(this, @"Progress: ", Progress.ToString(), @" Act. bytes dl. ", _actualBytesDownloaded.ToString());

                    if (Progress > 1.0f)
                    {
                        Progress = 1.0f;
                        Log.DebugWriteLine(this, @"PROGRESS > 100% !!!");
                    }
                    OnProgressChanged(new ProgressUpdatedEventArgs(Progress, _totalBytesExpected, this._actualBytesDownloaded));
                    _previousProgress = Progress;
                }

            }
        }
        #endregion Events-Handling

        #region Private Methods

        #region Methods For Debugging
        /// <summary>
        /// Log specific parser error data
        /// </summary>
        /// <param name="e"></param>
        private void LogSpecificErrorData(ParsingErrorEventArgs e)
        {
            //dumping relevant data to help solve the problem
            ParsingErrorEventArgs parsErr = new ParsingErrorEventArgs(e.ActualErrorType, State.ToString(), e.AdditionalInfo);
            
            Log.DebugWriteLine(this, "PARSING FAILED! Error: ", e.ActualErrorType.ToString(), ", last parser state was ", parsErr.ActualParserState, ", last RunState was ", MainLoopRunState.ToString());

            // Every error report passes through here, so the parser is always in Error before
            // OnParsingError decides whether to retry.
            State = ParserState.Error;

            Log.DebugWriteLine(this, @"parsing failed at byte ", _actualBytesDownloaded.ToString(@"#,##0"));

            if (ReceiveBuffer != null)
            {
                var receive_count = ReceiveBuffer.Length;
                Log.DebugWriteLine(this, @"Receive buffer contains ", receive_count.ToString(), @" bytes");
                if (receive_count > 0)
                {
                    // The hex dump is limited to the first 8192 buffered bytes, however large the
                    // buffer is.
                    if (receive_count > 8192)
                        receive_count = 8192;
                    Log.FlushHexData(this, ReceiveBuffer.Peek(receive_count), receive_count, @"Dumping unparsed data (first " + receive_count.ToString() + @" bytes)");
                }
            }
            else
            {
                 Log.WriteLine(this, "Receive buffer is already disposed");
            }
        }
        #endregion Methods For Debugging

        #region Method Related For Data Downloading
        /// <summary>
        /// Determines if the Parser is in its Error state
        /// </summary>
        protected bool IsError { get { return _state == ParserState.Error; } }

        /// <summary>
        /// Determines if the Parser is in its Idle state
        /// </summary>
        protected bool IsIdle { get { return _state == ParserState.Idle; } }

        /// <summary>
        /// Try to download recourd from the section list and start parsing for given record
        /// </summary>
        protected void TryRecordDownload(int recordNumber)
        {
            try
            {
                Log.DebugWriteLine(this, @"TryRecordDownload", @" start");

                // Diagnostic logging only; any exception inside it is swallowed so that a logging
                // problem cannot abort the download.
                try{
                    InstrumentProperties ip = InstrumentProperties.FromInstrument(PqIntermediateData.InstrumentUsed);
                    Log.DebugWriteLine(this, " - - - - - - STARTING RECORD DOWNLOAD (", recordNumber.ToString(), ") - Displayed entry no. ", ip.GetDisplayRecordEntryNumber(PqIntermediateDataList[recordNumber]));
                } catch { }

                // Counts this attempt toward MaxNumberOfRetries.
                NumberOfRetries++;

                ResetProgress();

                ReceiveBuffer.Clear();

                // Zero or negative record numbers are mapped to entry 0 for the request.
                // RequestedRecordNo below still gets the unmapped argument.
                if (recordNumber > 0) {
                    StateData.CurrentRecordNo = recordNumber;
                } else {
                    StateData.CurrentRecordNo = 0;
                }

                // Resetting the expected total and the length flag before sending makes progress
                // and buffering start fresh for this request.
                StateData.TotalExpectedData = 0;
                _lengthInfoReceived = false;
                StateData.CircularMiddleRecEndParsed = false;

                // The request size comes from the intermediate data entry at the same index. If
                // the connection refuses the request, the state stays as it was, the processor is
                // not started and no error is raised.
                if (InstrumentConnection.TrySendRecordRequest(StateData.CurrentRecordNo, PqIntermediateDataList[StateData.CurrentRecordNo].TotalRecordSize))
                {
                    // Cleared again after a successful send, so nothing queued between the first
                    // clear and this point reaches the parser.
                    ReceiveBuffer.Clear();
                    StateData.RequestedRecordNo = recordNumber;
                    State = ParserState.RecordRequestStarted;
                    StartAsyncProcessor();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ParserException));
            }
        }

        /// <summary>
        /// Try to download the flash and start parsing for given record
        /// </summary>
        void TryFlashDownload()
        {
            try
            {
                Log.DebugWriteLine(this, @"TryFlashDownload", @" start");

                NumberOfRetries++;

                ResetProgress();

                // The buffer is reconfigured for the large flash transfer. The record, list and
                // entry Try methods do not set these values themselves.
                ReceiveBuffer.TrimThreshold = 1.0;
                ReceiveBuffer.Capacity = 9000000;

                ReceiveBuffer.Clear();

                StateData.TotalExpectedData = 0;
                _lengthInfoReceived = false;

                // The flash request uses a fixed record identifier and size, and the same
                // identifier is stored as RequestedRecordNo.
                if (InstrumentConnection.TrySendRecordRequest(0xFFFE, 8650752))
                {
                    ReceiveBuffer.Clear();
                    StateData.RequestedRecordNo = 0xFFFE;
                    State = ParserState.FlashDownloadStarted;
                    StartAsyncProcessor();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                Log.DebugWriteLine(this, @"TryFlashDownload", @" EXCEPTION");
                OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ParserException));
            }
        }

        /// <summary>
        /// Try to download the test sequence and start parsing
        /// </summary>
        void TryTestSequenceDownload()
        {
            try
            {
                Log.DebugWriteLine(this, @"TryTestSequenceDownload", @" start");

                NumberOfRetries++;

                ResetProgress();

                ReceiveBuffer.TrimThreshold = 1.0;
                ReceiveBuffer.Capacity = 9000000;

                ReceiveBuffer.Clear();

                StateData.TotalExpectedData = 0;
                _lengthInfoReceived = false;

                // The test sequence uses the same FlashDownloadStarted state as a flash download,
                // so the subclass follows the same parsing path. _testSequenceRequested is what
                // lets a retry choose the right request again.
                if (InstrumentConnection.TryTestSequenceDownload(8650752))
                {
                    ReceiveBuffer.Clear();
                    StateData.RequestedRecordNo = 1;
                    State = ParserState.FlashDownloadStarted;
                    StartAsyncProcessor();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                Log.DebugWriteLine(this, @"TryTestSequenceDownload", @" EXCEPTION");
                OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ParserException));
            }
        }

        /// <summary>
        /// Try to download record section list and start parsing
        /// </summary>
        void TryRecordListDownload()
        {
            // A list request stores no record number; only the expected total, circular flag and
            // length flag are reset.
            try
            {
                Log.DebugWriteLine(this, @"TryRecordListDownload", @" start");

                NumberOfRetries++;

                ResetProgress();

                ReceiveBuffer.Clear();

                StateData.TotalExpectedData = 0;
                StateData.CircularMiddleRecEndParsed = false;
                _lengthInfoReceived = false;

                if (InstrumentConnection.TrySendRecordListRequest())
                {
                    ReceiveBuffer.Clear();
                    State = ParserState.RecordListRequestStarted;
                    StartAsyncProcessor();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                Log.DebugWriteLine(this, @"TryRecordListDownload", @" EXCEPTION");
                OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ParserException));
            }
        }

        /// <summary>
        /// Try to download a single record list entry and start parsing
        /// </summary>
        void TryRecordEntryDownload(int recordNumber)
        {
            try
            {
                Log.DebugWriteLine(this, @"TryRecordEntryDownload", @" start");

                NumberOfRetries++;

                ResetProgress();

                ReceiveBuffer.Clear();

                StateData.TotalExpectedData = 0;
                StateData.CircularMiddleRecEndParsed = false;
                _lengthInfoReceived = false;

                // ExpectedNumberOfItems is one past the requested entry. For example, entry 4
                // expects 5 items.
                if (InstrumentConnection.TrySendRecordListRequest(recordNumber))
                {
                    ReceiveBuffer.Clear();
                    State = ParserState.RecordListSingleEntryRequestStarted;
                    StateData.CurrentRecordNo = recordNumber;
                    StateData.RequestedRecordNo = recordNumber;
                    StateData.ExpectedNumberOfItems = recordNumber + 1;
                    StartAsyncProcessor();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(this, ex);
                Log.DebugWriteLine(this, @"TryRecordEntryDownload", @" EXCEPTION");
                OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ParserException));
            }
        }

        #endregion Method Related For Data Downloading
        #endregion private methods

        #region Properties
        /// <summary>
        /// Backing value for UpdateProgress and ResetProgress; the setter only stores a different
        /// value and raises no event itself.
        /// </summary>
        protected float Progress
        {
            get {
                return _progress;
            }
            set {
                if (_progress!=value)
                {
                    _progress = value;
                }
            }
        }
        #endregion Properties

        #region Implementing IParser Interface
        /// <summary>
        /// Set true by Initialize once the buffer exists and the handlers are attached.
        /// </summary>
        public bool ReadyToStartParser { get; protected set; }

        #region Method Related For Data Downloading
        /// <summary>
        /// Each public Start method resets NumberOfRetries to 0, so a new command gets the full
        /// retry budget whatever earlier commands used.
        /// </summary>
        public void StartRecordListDownload()
        {
            Log.DebugWriteLine(this, @"StartRecordListDownload() started");
            LastReceivedCommand = ParserState.RecordListRequestStarted;
            NumberOfRetries = 0;
            TryRecordListDownload();
        }

        /// <summary>
        /// CurrentRecordEntryInfo is stored here and read later when OnRecordDownloaded attaches
        /// site details.
        /// </summary>
        public void StartRecordListSingleEntryDownload(IRecordEntryInfo recordEntry)
        {
            CurrentRecordEntryInfo = recordEntry;
            Log.DebugWriteLine(this, String.Format("StartRecordListSingleEntryDownload({0:0}) started", recordEntry.RecordEntryNumber));
            LastReceivedCommand = ParserState.RecordListSingleEntryRequestStarted;
            NumberOfRetries = 0;
            TryRecordEntryDownload(recordEntry.RecordEntryNumber);
        }

        /// <summary>
        /// The entry's number is used as the index into PqIntermediateDataList in
        /// TryRecordDownload.
        /// </summary>
        public void StartRecordDownload(IRecordEntryInfo recordEntry)
        {
            CurrentRecordEntryInfo = recordEntry;
            Log.DebugWriteLine(this, String.Format("StartRecordDownload({0:0}) started", recordEntry.RecordEntryNumber));
            LastReceivedCommand = ParserState.RecordRequestStarted;
            NumberOfRetries = 0;
            TryRecordDownload(recordEntry.RecordEntryNumber);
        }

        public event EventHandler<EventArgs> RecordErasedError;

        /// <summary>
        /// Both the flash and the test sequence starts store FlashDownloadStarted;
        /// _testSequenceRequested is the only thing that tells them apart on retry.
        /// </summary>
        public void StartFlashDownload()
        {
            Log.DebugWriteLine(this, @"Starting full flash download");
            LastReceivedCommand = ParserState.FlashDownloadStarted;
            _testSequenceRequested = false;
            NumberOfRetries = 0;
            TryFlashDownload();
        }

        public void StartTestSequenceDownload()
        {
            Log.DebugWriteLine(this, @"Starting test sequence download");
            LastReceivedCommand = ParserState.FlashDownloadStarted;
            _testSequenceRequested = true;
            NumberOfRetries = 0;
            TryTestSequenceDownload();
        }
        
        #endregion
        public event EventHandler<RecordListDownloadedEventArgs> RecordListDownloaded;

        public event EventHandler<RecordsDeleteEventArgs> RecordErased;

        /// <summary>
        /// Listener exceptions are logged and not passed on, so a failing handler does not affect
        /// the parser.
        /// </summary>
        protected void OnRecordListDownloaded(RecordListDownloadedEventArgs e)
        {
            Log.DebugWriteLine(this, @"Record List Request, Parsing was successful");
            var downloadListener = RecordListDownloaded;
            if (downloadListener != null)
            {
                try
                {
                    downloadListener(this, e);
                }
                catch(Exception ex)
                {
                    Log.WriteException(this, @"Exception while handling OnRecordListDownloaded", ex);
                }
            }
        }

        public event EventHandler<PQDataEventArgs> RecordDownloaded;

        protected void OnRecordDownloaded(PQDataEventArgs e)
        {
            Log.DebugWriteLine(this, @"Record Request, Parsing was successful");
            
            // Site details are attached only when there is at least one record and the current
            // entry has a site name. A Load entry sets ActualSiteUsed on the first record; any
            // other type wraps a sub-site in a new site and sets ActualSubSiteUsed. The site is
            // added to PQSites if not already present.
            if (e.PQData?.PQDataRecords.Count > 0 && CurrentRecordEntryInfo.SiteName != null) {
                PQSite site = null;
                if (CurrentRecordEntryInfo.SiteType == PQType.Load) {
                    site = PQSite.CreateUsingID(CurrentRecordEntryInfo.SiteName);
                    e.PQData.PQDataRecords[0].PQRecordProperties.ActualSiteUsed = site;
                } else {
                    PQSubSite subSite = PQSubSite.CreateUsingID(CurrentRecordEntryInfo.SiteName);
                    site = new PQSite();
                    site.PQSubSites.Add(subSite);
                    e.PQData.PQDataRecords[0].PQRecordProperties.ActualSubSiteUsed = subSite;
                }
                if (!e.PQData.PQSites.Contains(site)) {
                    e.PQData.PQSites.Add(site);
                }
            }
            
            var downloadListener= RecordDownloaded;

            if(downloadListener != null)
            {
                try
                {
                    downloadListener(this, e);
                }
                catch(Exception ex)
                {
                    Log.WriteException(this, @"Exception while handling OnRecordDownloaded", ex);
                    // Unlike the other raise methods, a listener exception here becomes a
                    // ParserException error, which can trigger a retry of the record download.
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ParserException));
                }
            }
        }

        public event EventHandler<ProgressUpdatedEventArgs> ProgressChanged;

        /// <summary>
        /// Listener exceptions are logged and swallowed, so progress reporting never interrupts
        /// parsing.
        /// </summary>
        private void OnProgressChanged(ProgressUpdatedEventArgs e)
        {
            Log.DebugWriteLine(this, @"OnProgressChanged enter");
            var progListener = ProgressChanged;
            if (progListener != null)
            {
                try
                {
                    progListener(this, e);
                }
                catch(Exception ex)
                {
                    Log.WriteException(this, @"Exception while handling OnProgressChanged", ex);
                }
            }
            Log.DebugWriteLine(this, @"OnProgressChanged exit");
        }

        public event EventHandler<ParsingErrorEventArgs> ParsingError;

        /// <summary>
        /// Central error path for the whole class: it logs, forces Error, and then either restarts
        /// the last command or notifies ParsingError listeners, never both. A Try method that
        /// throws calls back into here; since it increments NumberOfRetries before the failing
        /// work, these nested calls end once the limit is reached.
        /// </summary>
        protected void OnParsingError(ParsingErrorEventArgs e)
        {
            Log.WriteLine(this, @"PARSING ERROR -------------");
            Log.GetStackTrace(this, @"PARSING ERROR");
            LogSpecificErrorData(e);

            if (NumberOfRetries < MaxNumberOfRetries && InstrumentConnection != null)
            {
                // A retry is possible only in single-block situations: the model lacks partial
                // block download, single block is forced, or fewer than 18000 bytes are expected.
                // Other failures go straight to the listeners.
                if (!InstrumentConnection.InstrumentModel.SupportsPartialBlockDownload || 
                    InstrumentConnection.CommunicationParameters.ForceSingleBlockDownload || 
                    _totalBytesExpected < 18000)
                {
                    // This error type is never retried, whatever the retry count.
                    if(e.ActualErrorType != ParsingErrorEventArgs.ErrorType.ElsalixLoggerParsingNotSupported)
                    {
                        Log.WriteLine(this, @"Parser will retry this time (retry ", NumberOfRetries.ToString(), @" of max. ", MaxNumberOfRetries.ToString() ,")");
                        // On a model that supports blocks but had single block forced, the retry
                        // switches to block mode by clearing ForceSingleBlockDownload. That
                        // setting stays changed for later downloads.
                        if (InstrumentConnection.InstrumentModel.SupportsPartialBlockDownload && InstrumentConnection.CommunicationParameters.ForceSingleBlockDownload)
                        {
                            // Avoid sending Stop request on error instruments buffer
                            if (!ReceiveBuffer.EndsWith(@"err!") && e.ActualErrorType != ParsingErrorEventArgs.ErrorType.Timeout && e.ActualErrorType != ParsingErrorEventArgs.ErrorType.ExpectedDataWasNotReceived)
                            {
                                // No stop request is sent when the buffer ends with the
                                // instrument's error marker, or when the error is a timeout or
                                // missing-data report.
                                InstrumentConnection.SendStopRequest();
                            }
                            Log.WriteLine(this, @"Downloading in blocks this time");
                            InstrumentConnection.CommunicationParameters.ForceSingleBlockDownload = false;
                        }

                        switch(LastReceivedCommand)
                        {//like this because of the StateData::ResetForEntireParsing(), rendering LastReceivedCommand == State == Idle
                            case ParserState.RecordListRequestStarted:
                                TryRecordListDownload();
                                break;
                            case ParserState.RecordListSingleEntryRequestStarted:
                                // The stored record number is cast to ushort before the entry
                                // request is sent again.
                                TryRecordEntryDownload((ushort)StateData.RequestedRecordNo);
                                break;
                            case ParserState.FlashDownloadStarted:
                                if (_testSequenceRequested)
                                    TryTestSequenceDownload();
                                else
                                    TryFlashDownload();
                                break;                    
                            case ParserState.RecordRequestStarted:
                                ResetProgress();
                                // Listeners see progress drop to zero before a record download is
                                // retried.
                                OnProgressChanged(new ProviderProgressUpdatedEventArgs(Progress));
                                TryRecordDownload((ushort)StateData.CurrentRecordNo);
                                break;
                            default:
                                //should not happen
                                Log.WriteLine(this, @"Unknown command? Cannot retry");
                                break;
                        } //switch

                        //tried retrying, return
                        return;
                    }
                }
            }

            // Reached when the retry limit is hit, there is no connection, the single-block
            // conditions do not hold, or the error type is never retried; only on this path are
            // ParsingError listeners told.
            Log.WriteLine(this, @"Parsing was interrupted");
            if(InstrumentConnection != null)
                Log.WriteLine(this, @"Total bytes received: ", InstrumentConnection.BytesReceived.ToString());

            var parsErrListener = ParsingError;
            if (parsErrListener != null)
            {
                try
                {
                    parsErrListener(this, e);
                }
                catch(Exception ex)
                {
                    Log.WriteException(this, @"Exception while handling OnParsingError", ex);
                }
            }

        }

        #region Data Members Initialisation

        /// <summary>
        /// Requires InstrumentConnection to be set already, because AttachHandlers subscribes to
        /// its events.
        /// </summary>
        protected void Initialize()
        {
            Log.DebugWriteLine(this, @"Initializing");
            ResetProgress();

            // Replaces any existing buffer with a new, empty big-endian queue.
            ReceiveBuffer = new BinaryQueue(BinaryQueue.ByteOrder.BigEndian);
            AttachHandlers();

            ReadyToStartParser = true;
        }

        /// <summary>
        /// These five subscriptions deliver data, byte progress, length-info readiness and errors
        /// from the connection; DetachHandlers must remove the same set.
        /// </summary>
        private void AttachHandlers()
        {
            Log.DebugWriteLine(this, @"Attaching handlers");

            InstrumentConnection.NewRawDataReceived += instrumentConnection_NewRawDataReceived;
            InstrumentConnection.BlockDownloadProgressChanged += instrumentConnection_BlockDownloadProgressChanged;
            InstrumentConnection.CommunicationError += instrumentConnection_CommunicationError;
            InstrumentConnection.ParsingError += instrumentConnection_ParsingError;
            InstrumentConnection.ReadyToSendData += instrumentConnection_ReadyToSendData;
        }

        private void DetachHandlers()
        {
            Log.DebugWriteLine(this, @"Detaching handlers");

            InstrumentConnection.NewRawDataReceived -= instrumentConnection_NewRawDataReceived;
            InstrumentConnection.BlockDownloadProgressChanged -= instrumentConnection_BlockDownloadProgressChanged;
            InstrumentConnection.CommunicationError -= instrumentConnection_CommunicationError;
            InstrumentConnection.ParsingError -= instrumentConnection_ParsingError;
            InstrumentConnection.ReadyToSendData -= instrumentConnection_ReadyToSendData;
        }
        #endregion Data Members Initialisation

        #region Implementing IDisposable
        /// <summary>
        /// An active download is marked as Error first, so MainLoopBody and OnWatchdogTimeout no
        /// longer treat the parser as running. The processor is stopped before the connection and
        /// buffer are released and set to null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Repeated calls return at once, so handlers are detached and the buffer is disposed
            // only once.
            if (_disposed) {
                return;
            }
            Log.DebugWriteLine(this, @"Shutdown started");

            if (State != ParserState.Error && State != ParserState.Idle)
            {
                Log.DebugWriteLine(this, @"Download interrupted by user");
                State = ParserState.Error;
            }

            StopAsyncProcessor();

            if (InstrumentConnection != null)
            {
                DetachHandlers();
                InstrumentConnection = null;
            }

            if (ReceiveBuffer != null)
            {
                ReceiveBuffer.Dispose();
                ReceiveBuffer = null;
            }

            Log.DebugWriteLine(this, @"Shutdown done");
            _disposed = true;
            base.Dispose(disposing);
        }
        private bool _disposed = false;
        #endregion Implementing IDisposable


        /// <summary>
        /// Record deletion is not available through this parser; every call throws
        /// NotSupportedException.
        /// </summary>
        public void StartDeleteRecords(IList<IRecordEntryInfo> recordsToDelete)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Raises RecordErased only when a handler is attached; unlike the other raise methods,
        /// handler exceptions are not caught here.
        /// </summary>
        protected virtual void OnRecordErased(RecordsDeleteEventArgs e) {
            this.RecordErased?.Invoke(this, e);
        }
        
        /// <summary>
        /// Signals a failed erase with empty event arguments.
        /// </summary>
        protected virtual void OnRecordErasedError() {
            this.RecordErasedError?.Invoke(this, EventArgs.Empty);
        }
        #endregion Implementing IParser Interface

        /// <summary>
        /// Explicit IParser member that forwards to the base Standby.
        /// </summary>
        void IParser.Standby() { base.Standby(); }
    }
}
