/*
 * Opens a communication port in the constructor, detects the instrument model, and then uses a
 * model-specific parser for record list, record, flash and test sequence downloads. The parser's
 * events are handled here, tagged with the current State and raised again as this class's events.
 * A batch of records is downloaded one record at a time. Each finished record is merged into one
 * accumulated PQData, and the next record is started on a worker thread. Callers must construct
 * the object, call DetectInstrumentModel and wait for InstrumentDetected before starting any
 * download, because until then myParser is null and every start method throws. Close and Dispose
 * detach the handlers and release the parser, the detector and the port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Instrument.Instruments;

namespace Elsalix.PowerView.Instrument
{
    /// <summary>
    /// Main interface to the instrument. Makes communication with the instrument possible
    /// </summary>
    public class InstrumentDataProvider
    {
        #region Constructors

        /// <summary>
        /// Thrown by the constructor when the port opened without error but did not report
        /// ReadyToSendReceive.
        /// </summary>
        public class InstrumentConnectException : Exception
        {
            public InstrumentConnectException(string msg) : base(msg) { }
        }

        /// <summary>
        /// An exception from the factory or from Open is logged and rethrown unchanged. A port that
        /// is not ready is closed before throwing, because the caller gets no instance to close it
        /// with.
        /// </summary>
        public InstrumentDataProvider(CommunicationParameters commParams)
        {
            Log.ConstructorStarted(this);
            myCommunicationParameters = commParams;
            
            InitSuccess = false;
            State = ProviderState.Idle;

            try
            {
                portWrapper = PortWrapperFactory.CreatePortWrapper(commParams);

                portWrapper.Open();

                InitSuccess = portWrapper.ReadyToSendReceive;
            }
            catch (Exception ex)
            {
                Log.WriteException(this, "Could not initialize", ex);
                throw;
            }

            Log.InitSuccess(this, initSuccess);

            // On success the port stays open and is owned by this instance until Close or Dispose.
            if (!initSuccess) { portWrapper.Close(); throw new InstrumentConnectException("Instrument connection did not initialize successfully"); }
        }

        #endregion

        /// <summary>
        /// Does nothing while a detector already exists. Both result handlers dispose the detector
        /// and null the field, so detection can be run again after InstrumentModelError. The result
        /// arrives asynchronously through those handlers.
        /// </summary>
        public void DetectInstrumentModel()
        {
            if (myModelDetection == null)
            {
                myModelDetection = new DeviceTypeParser(portWrapper);

                // Handlers are attached before detection starts, so a result raised right away is
                // not lost.
                AttachModelDetectionHandlers();

                myModelDetection.StartInstrumentDetection();

                State = ProviderState.InstrumentDetectionInProgress;
            }
        }

        private void AttachModelDetectionHandlers()
        {
            if (myModelDetection != null)
            {
                myModelDetection.ModelDetected  += OnInstrumentDetected;
                myModelDetection.ParsingError   += OnInstrumentModelError;
            }
        }

        private void DetachModelDetectionHandlers()
        {
            if (myModelDetection != null)
            {
                myModelDetection.ModelDetected  -= OnInstrumentDetected;
                myModelDetection.ParsingError   -= OnInstrumentModelError;
            }
        }

        /// <summary>
        /// Called only from OnInstrumentDetected, right after the model-specific parser is created.
        /// </summary>
        private void AttachParserHandlers()
        {
            if (myParser != null)
            {
                myParser.ParsingError       += OnParserError;
                myParser.RecordListDownloaded += OnRecordListDownloaded;
                myParser.RecordDownloaded   += OnSingleRecordDownloaded;
                myParser.ProgressChanged    += OnProgressChanged;
            }
        }

        private void DetachParserHandlers()
        {
            if (myParser != null)
            {
                myParser.ParsingError -= OnParserError;
                myParser.RecordListDownloaded -= OnRecordListDownloaded;
                myParser.RecordDownloaded -= OnSingleRecordDownloaded;
                myParser.ProgressChanged -= OnProgressChanged;
            }
        }

        /// <summary>
        /// Blocks the calling thread for up to about 5 seconds in WaitForParser. The result arrives
        /// through RecordListDownloaded or ParserError. With no parser, a plain Exception is thrown
        /// rather than InvalidOperationException, so a caller that catches only
        /// InvalidOperationException will not catch that case.
        /// </summary>
        public void StartRecordListSingleEntryDownload(RecordEntryInfo recEntryInfo)
        {
            if(myParser != null)
            {
                if (WaitForParser())
                {
                    myParser.StartRecordListSingleEntryDownload(recEntryInfo);
                    State = ProviderState.RecordListDownloadInProgress;
                }
                else { throw new InvalidOperationException("Parser thread can not restart"); }
            }
            else
            {
                Log.DebugWriteLine(this, "Unable to initialize parser. Instrument model should be detected first");
                throw new Exception("Unable to initialize parser. Instrument model should be detected first"); 
            }
        }

        /// <summary>
        /// Same flow as the single-entry variant, but the parser fetches the whole record list.
        /// Completion is handled by OnRecordListDownloaded.
        /// </summary>
        public void StartRecordListDownload()
        {
            if (myParser != null)
            {
                if (WaitForParser())
                {
                    myParser.StartRecordListDownload();
                    State = ProviderState.RecordListDownloadInProgress;
                }
                else { throw new InvalidOperationException("Parser thread can not restart"); }
            }
            else 
            {
                Log.DebugWriteLine(this, "Unable to initialize parser. Instrument model should be detected first");
                throw new Exception("Unable to initialize parser. Instrument model should be detected first"); 
            }
        }

        /// <summary>
        /// Polls ReadyToStartParser every 5 ms for at most 1000 checks, blocking the current thread
        /// for roughly 5 seconds in the worst case. For example, if the parser becomes ready after
        /// 3 sleeps, the counter is 3 and the method returns true. The caller must ensure myParser
        /// is not null.
        /// </summary>
        bool WaitForParser()
        {
            Log.DebugWriteLine(this, "Waiting for parser to become ready");

            int timeOutCounter = 0;
            while (!myParser.ReadyToStartParser && timeOutCounter < 1000)
            {
                Thread.Sleep(5);
                timeOutCounter++;
            }

            if (timeOutCounter < 1000) 
            {
                Log.DebugWriteLine(this, "Parser is ready");
                return true; 
            }
            else 
            {
                Log.DebugWriteLine(this, "Parser not ready timeout");
                return false; 
            }
        }
        
        /// <summary>
        /// Begins downloading recordes specified in <paramref name="recordsToDownload"/> parameter from the instrument.
        /// </summary>
        /// <param name="recordsToDownload"></param>
        /// <param name="keepPreviousRecords"></param>
        public void StartRecordsDownload(List<IRecordEntryInfo> recordsToDownload, bool keepPreviousRecords)
        {
            // ToArray copies the list, so changes the caller makes to the list afterwards do not
            // affect the batch.
            StartRecordsDownload(recordsToDownload.ToArray(), keepPreviousRecords);
        }

        /// <summary>
        /// Begins downloading recordes specified in <paramref name="recordsToDownload"/> parameter from the instrument.
        /// </summary>
        /// <param name="recordsToDownload"></param>
        /// <param name="keepPreviousRecords"></param>
        public void StartRecordsDownload(IRecordEntryInfo[] recordsToDownload, bool keepPreviousRecords)
        {
            // The array is stored before any checks. With an empty array nothing starts, no event
            // is raised and State is unchanged.
            this.recordsToDownload = recordsToDownload;

            if (myParser != null)
            {
                if (recordsToDownload.Length > 0)
                {
                    // The container is reused only when the caller asks for it and one exists.
                    // Otherwise a new one is created with null properties, so the first downloaded
                    // record creates them.
                    if (!keepPreviousRecords || myPQData  == null)
                    {
                        myPQData = new PQData();
                        myPQData.PQDataProperties = null;
                    }
                    
                    // Reset to 0, so GetPartialData returns null until the first record of this
                    // batch has been merged.
                    recordIndexBeingDownloaded = 0;

                    // Returns immediately. The wait for the parser and the actual start happen on
                    // a worker thread.
                    RequestParserStartAsync();
                }
            }
            else 
            {
                Log.DebugWriteLine(this, "Unable to initialize parser. Instrument model should be detected first");
                throw new InvalidOperationException("Unable to initialize parser. Instrument model should be detected first"); 
            }
        }

        /// <summary>
        /// The result comes back through RecordDownloaded carrying FlashDataEventArgs, which
        /// OnSingleRecordDownloaded passes straight to RecordsDownloaded without merging.
        /// </summary>
        public void StartFlashDownload()
        {
            if (myParser != null) 
            { 
                if (WaitForParser())
                {
                    myParser.StartFlashDownload();
                    State = ProviderState.RecordsDownloadInProgress;
                }
                else { throw new InvalidOperationException("Parser thread can not restart"); }
            }
            else 
            { 
                Log.DebugWriteLine(this, "Unable to initialize parser. Instrument model should be detected first");
                throw new Exception("Unable to initialize parser. Instrument model should be detected first"); 
            }
        }

        public void StartTestSequenceDownload()
        {
            if (myParser != null)
            {
                // Test sequence download exists only on the concrete Parser type. Other IParser
                // implementations are rejected before any waiting.
                Parser parser = myParser as Parser;

                if (parser == null)
                    throw new InvalidOperationException("This parser does not support test sequence download");

                if (WaitForParser())
                {
                    parser.StartTestSequenceDownload();
                    State = ProviderState.RecordsDownloadInProgress;
                }
                else { throw new InvalidOperationException("Parser thread can not restart"); }
            }
            else
            {
                Log.DebugWriteLine(this, "Unable to initialize parser. Instrument model should be detected first");
                throw new Exception("Unable to initialize parser. Instrument model should be detected first");
            }
        }

        /// <summary>
        /// State is Undefined until the worker has confirmed the parser is ready. Because of this,
        /// the RecordDownloaded callback that calls this method returns without blocking in
        /// WaitForParser.
        /// </summary>
        private void RequestParserStartAsync()
        {
            State = ProviderState.Undefined;

            // Any failure on the worker, including the WaitForParser timeout, becomes a NoData
            // parser error, because nothing ever observes the asynchronous call's result.
            AsyncMethodCaller caller = () =>
            {
                try
                {
                    RequestParserStart();
                }
                catch (Exception ex)
                {
                    Log.WriteException(this, "Could not start record download", ex);
                    OnParserError(this, new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.NoData));
                }
            };

            // No callback or EndInvoke is used, so an exception thrown on timeout in
            // RequestParserStart is reported here as a parser error.
            caller.BeginInvoke(null, null);

            // Reports zero progress on the calling thread. Depending on how far the worker has
            // got, the State it carries can be Undefined or RecordsDownloadInProgress.
            OnProgressChanged(this, new ProgressUpdatedEventArgs(0F, 0, 0));
        }

        delegate void AsyncMethodCaller();

        /// <summary>
        /// Starts the record at recordIndexBeingDownloaded. State is set first, so any error raised
        /// during the start is tagged with that record's entry number by OnParserError. If the wait
        /// fails, State stays Undefined and the resulting error carries no entry number.
        /// </summary>
        private void RequestParserStart()
        {
           Log.DebugWriteLine(this, "RequestParserStart enter");

           if (WaitForParser())
           {
               State = ProviderState.RecordsDownloadInProgress;
               
               myParser.StartRecordDownload(recordsToDownload[recordIndexBeingDownloaded]);
           }
           else { throw new InvalidOperationException("Parser thread can not restart"); }
        }

        /// <summary>
        /// Returns partial data downloaded so far
        /// </summary>
        /// <returns></returns>
        public PQData GetPartialData()
        {
            // recordIndexBeingDownloaded counts the records already merged. For example, after 2
            // of 5 records it is 2, and the live container being filled is returned, not a copy.
            // After the batch completes it still returns the container.
            if (recordIndexBeingDownloaded > 0) { return myPQData; }
            else { return null; }
        }

        #region IDisposable Members

        /// <summary>
        /// Closes the COM port without destroying InstrumentDataProvider
        /// </summary>
        public void Close()
        {
            // Dispose(true) then releases the parser and detector and clears all fields.
            if (portWrapper != null) { portWrapper.Close(); }

            Dispose();
        }

        /// <summary>
        /// Initiates the shutdown of the communication system
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only detaches handlers. The parser, detector, port and data are left to their own
        /// finalization.
        /// </summary>
        ~InstrumentDataProvider()
        {
            Log.DestructorStarted(this);
            Dispose(false);
            Log.ObjectDisposed(this);
        }
        
        /// <summary>
        /// Initiates the shutdown of the communication system
        /// </summary>
        protected void Dispose(bool disposing)
        {
            // Handlers are detached in both paths, so no further parser or detector event reaches
            // this instance. After a disposing call the fields are null, so a later start method
            // throws the model-not-detected exception, and a repeated Dispose only logs.
            Log.DebugWriteLine(this, "Trying to shutdown");

            DetachModelDetectionHandlers();
            DetachParserHandlers();

            if (disposing)
            {
                if (myParser != null) { myParser.Dispose(); myParser = null; }
                if (myModelDetection != null) { myModelDetection.Dispose(); myModelDetection = null; }
                if (portWrapper != null) { portWrapper.Close(); portWrapper = null; }
                if (myPQData != null) { myPQData = null; }
            }

            Log.DebugWriteLine(this, "Shutdown successful");
        }
        #endregion

        /// <summary>
        /// Adds a downloaded record to the PQData container and starts the download of the next record, if any.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSingleRecordDownloaded(object sender, PQDataEventArgs e)
        {
            // Set first so that the progress event raised below reports OperationFinished.
            State = ProviderState.OperationFinished;

            Log.DebugWriteLine(this, "OnSingleRecordDownload begin");
            // A flash download produces no PQData records to merge, so its event is passed on as
            // completion unchanged.
            if (e is FlashDataEventArgs)
            {
                OnRecordsDownloaded(this, e);
                return;
            }

            // A null parser means the instance was disposed during the download, so the result is
            // dropped.
            if (myParser == null) return;
            
            // Properties are created only once per container. When previous records are kept, the
            // original author and creation date are preserved.
            if (myPQData.PQDataProperties == null)
            {
                myPQData.PQDataProperties = new PQDataProperties()
                {
                    Name = "PowerQdata",
                    Title = "Unspecified",
                    Version = "1.0.0.0",

                    Author = Environment.UserName,
                    DateCreated = DateTime.Now
                };

                myPQData.PQDataProperties.DateChanged = myPQData.PQDataProperties.DateCreated;
            }

            myPQData.MergeIdenticalDefinitions(e.PQData);

            // Rescaling is applied to every record of the incoming data before its first record is
            // appended.
            if (rescalePQDataUnitPrefixeOnDownload)
            {
                UnitPrefixCalculator uc = new UnitPrefixCalculator();

                foreach (PQDataSingleRecord pqDataRecord in e.PQData.PQDataRecords)
                {
                    uc.Process(pqDataRecord);
                }
            }

            // Only the first record of the incoming container is appended. The container is then
            // disposed.
            myPQData.PQDataRecords.Add(e.PQData.PQDataRecords[0]);

            e.PQData.Dispose();

            // Reported before the index moves on, so the entry number belongs to the record that
            // just finished.
            OnProgressChanged(this, new ProviderProgressUpdatedEventArgs(1F, State, recordsToDownload[recordIndexBeingDownloaded].RecordEntryNumber));

            // Pre-increment. With 3 records, after the first the index becomes 1, which is less
            // than 3, so the next start is requested. After the third it becomes 3 and the whole
            // container is raised through RecordsDownloaded.
            if ((++recordIndexBeingDownloaded) < recordsToDownload.Length)
            {
                RequestParserStartAsync();
            }
            else
            {
                OnRecordsDownloaded(this, new PQDataEventArgs(myPQData));
            }
        }

        #region Class data

        /// <summary>
        /// Both the position in recordsToDownload and the number of records of the current batch
        /// already merged.
        /// </summary>
        private int recordIndexBeingDownloaded;
        private IRecordEntryInfo[] recordsToDownload; //May also contain flash addresses

        private CommunicationParameters myCommunicationParameters;
        private PortWrapper portWrapper;

        private IModelParser myModelDetection;

        private IParser myParser;

        private PQData myPQData;

        private bool initSuccess;
        public bool InitSuccess { get { return initSuccess; } private set { initSuccess = value; } }
        
        /// <summary>
        /// Stays at Default until a successful detection replaces it with the detected model.
        /// </summary>
        private InstrumentProperties instrumentProperties = InstrumentProperties.Default;

        /// <summary>
        /// Specifies if global unit prefixes should be applied to downloaded PQ data.
        /// </summary>
        bool rescalePQDataUnitPrefixeOnDownload;
        /// <summary>
        /// Specifies if global unit prefixes should be applied to downloaded PQ data.
        /// </summary>
        public bool RescalePQDataUnitPrefixesOnDownload { get { return rescalePQDataUnitPrefixeOnDownload; } set { rescalePQDataUnitPrefixeOnDownload = value; } }

        #endregion

        #region Instrument connecting events

        /// <summary>
        /// Raised when instrument model detection operation finisges successfully.
        /// </summary>
        public event EventHandler<InstrumentDetectedEventArgs> InstrumentDetected;

        /// <summary>
        /// Source of instrument model detection operation successful finish event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInstrumentDetected(object sender, InstrumentDetectedEventArgs e)
        {
            // The parser is created and subscribed before InstrumentDetected is raised, so
            // subscribers can start a download from inside their handler. The detector shares the
            // port with the parser and is released here. The port is put in standby until the next
            // operation.
            State = ProviderState.Idle;

            instrumentProperties = e.InstrumentModel;

            myParser = instrumentProperties.GetParser(portWrapper);

            AttachParserHandlers();

            DetachModelDetectionHandlers();
            if (myModelDetection != null) myModelDetection.Dispose();
            myModelDetection = null;

            portWrapper.Standby();

            if (InstrumentDetected != null) { InstrumentDetected(this, e); }
        }

        /// <summary>
        /// Raised when instrument model detection was not successful.
        /// </summary>
        public event EventHandler<ParsingErrorEventArgs> InstrumentModelError;

        /// <summary>
        /// Source of instrument model detection not successful event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInstrumentModelError(object sender, ParsingErrorEventArgs e)
        {
            // Only the detector is released. myParser keeps its previous value, which is null if
            // no detection has ever succeeded.
            State = ProviderState.Idle;

            DetachModelDetectionHandlers();
            if (myModelDetection != null) myModelDetection.Dispose();
            myModelDetection = null;

            if (InstrumentModelError != null) { InstrumentModelError(this, e); }
        }

        #endregion

        #region Implementation of the ProgressChanged event

        /// <summary>
        /// Source of the progress update event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnProgressChanged(object sender, ProgressUpdatedEventArgs e)
        {
            // Only Progress and the byte counts are taken from e. The state and the entry number
            // always come from this instance. The entry number is 0 when no batch was started or
            // when the index has passed the last record.
            int currentRecordEntryNumber = 0;

            if (recordsToDownload != null && recordIndexBeingDownloaded < recordsToDownload.Length)
            {
                currentRecordEntryNumber = recordsToDownload[recordIndexBeingDownloaded].RecordEntryNumber;
            }

            if (ProgressChanged != null)
            {
                ProviderProgressUpdatedEventArgs provPrgArgs = new ProviderProgressUpdatedEventArgs(e.Progress, State, currentRecordEntryNumber, 
                                                                                                    e.TotalBytesToDownload, e.ActualBytesDownloaded);

                ProgressChanged(this, provPrgArgs);
            }
        }

        /// <summary>
        /// Occurs when progress of the instrument data operation changed
        /// </summary>
        public event EventHandler<ProviderProgressUpdatedEventArgs> ProgressChanged;

        #endregion

        #region RecordList related events

        /// <summary>
        /// Occurs when the record list was downloaded from the instrument
        /// </summary>
        public event EventHandler<RecordListDownloadedEventArgs> RecordListDownloaded;

        private void OnRecordListDownloaded(object sender, RecordListDownloadedEventArgs e)
        {
            // The port and the parser are both put in standby before listeners run. This leaves
            // the parser able to accept the next start request.
            portWrapper.Standby();

            myParser.Standby();
            
            State = ProviderState.Idle;

            if (RecordListDownloaded != null) { RecordListDownloaded(this, e); }
        }
        #endregion

        #region PQData related events

        /// <summary>
        /// Occurs when record download is successful 
        /// </summary>
        public event EventHandler<PQDataEventArgs> RecordsDownloaded;

        /// <summary>
        /// Source of the record download success event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRecordsDownloaded(object sender, PQDataEventArgs e)
        {
            // Handles both the end of a record batch and a finished flash download. The port is
            // put in standby before listeners are told.
            portWrapper.Standby();

            State = ProviderState.Idle;
            if (RecordsDownloaded != null) { RecordsDownloaded(this, e); }
        }
        #endregion

        #region Parser events

        /// <summary>
        /// Occurs when error in parsing the data from instrument was encountered
        /// </summary>
        public event EventHandler<ParsingErrorEventArgs> ParserError;

        /// <summary>
        /// Source of the error parsing data event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnParserError(object sender, ParsingErrorEventArgs e)
        {
            // An error is tagged with a record entry number only while a record download is in
            // progress and the index is inside the batch. Errors from record list or detection
            // work keep their own values.
            if (this.State == ProviderState.RecordsDownloadInProgress && recordsToDownload != null && recordIndexBeingDownloaded < recordsToDownload.Length) 
            {
                e.RecordEntryNumber = recordsToDownload[recordIndexBeingDownloaded].RecordEntryNumber;
            }

            State = ProviderState.Idle;
            if (ParserError != null) { ParserError(this, e); }
        }

        #endregion

        /// <summary>
        /// Not exposed directly. Its value reaches callers only through
        /// ProviderProgressUpdatedEventArgs.
        /// </summary>
        private ProviderState State;
    }
}
