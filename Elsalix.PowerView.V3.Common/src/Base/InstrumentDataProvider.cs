/*
 * Connects to a measuring instrument over a port, identifies its model, and then drives that
 * model's parser. The parser downloads the record list, downloads records one at a time, deletes
 * records, or downloads flash and test-sequence data, and this class re-raises the parser's events
 * as its own. Initialize opens the port first. DetectInstrumentModel or InitFakeFileSystem then
 * supplies _myParser, which every Start method needs. Record downloads chain themselves: each
 * finished record merges into _myPqData and, from its handler, starts the next one. State tracks
 * the current operation for progress and error reports, and _recordIndexBeingDownloaded is shared
 * by the download and deletion paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Instruments;
using Elsalix.PowerView.PQ;
using PQCalculator = Elsalix.PQ.Calculator;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Base.InstrumentDiscovery;
using System.Collections;

namespace Elsalix.PowerView.V3.Common.Base
{
    public class InstrumentDataProvider : IDisposable
    {
        private readonly IPortWrapperFactory _portWrapperFactory;
        /// <summary>
        /// Set only by the bool constructor and passed on to FileSystemFakeInstrumentProperties in
        /// InitFakeFileSystem.
        /// </summary>
        private readonly bool _isDeveloperMode;

        /// <summary>
        /// When true, every record of each downloaded chunk goes through UnitPrefixCalculator
        /// before it is added to _myPqData.
        /// </summary>
        public bool RescalePQDataUnitPrefixesOnDownload { get; set; }

        /// <summary>
        /// Position of the current record in _recordsToDownload, or in _recordsToErase during
        /// deletion; each start method resets it to 0. It advances only after a record has been
        /// merged or erased.
        /// </summary>
        private int _recordIndexBeingDownloaded;

        private List<IRecordEntryInfo> _recordsToErase;
        /// <summary>
        /// Counts down once per RecordErased event; RecordsEraseFinish is raised when it reaches
        /// zero.
        /// </summary>
        private int _recordsToEraseCnt;
        /// <summary>
        /// Assigned before the empty check in StartRecordsDownload, so an empty request still
        /// replaces the previous list.
        /// </summary>
        private IList<IRecordEntryInfo> _recordsToDownload;

        public PortWrapper PortWrapper { get; private set; }

        private IModelParser _myModelDetection;
        private IParser _myParser;
        /// <summary>
        /// Accumulates records across the downloads of one request, and across requests when
        /// keepPreviousRecords is true.
        /// </summary>
        private PQData _myPqData;

        #region Construction
        /// <summary>
        /// InitSuccess stays false and State stays Idle until Initialize succeeds. ShouldStop is
        /// static, so every new instance resets the value shared by all instances.
        /// </summary>
        public InstrumentDataProvider(IPortWrapperFactory portWrapperFactory)
        {
            _portWrapperFactory = portWrapperFactory;

            InitSuccess = false;

            State = ProviderState.Idle;
            ShouldStop = 0;
        }

        /// <summary>A provider of the file system (import from a folder): in developer mode the XML files are listed too.</summary>
        public InstrumentDataProvider(bool isDeveloperMode) : this(null)
        {
            // This instance has no factory, so PortWrapper stays null unless something else sets
            // it; InitFakeFileSystem passes that PortWrapper to GetParser as it stands.
            _isDeveloperMode = isDeveloperMode;
        }

        /// <summary>
        /// The error handler is attached before Open, so communication errors raised while opening
        /// already reach InstrumentDetectionError. Any exception is logged and leaves InitSuccess
        /// false, which makes DetectInstrumentModel return without doing anything.
        /// </summary>
        public void Initialize()
        {
            try
            {
                PortWrapper = _portWrapperFactory.CreatePortWrapper();

                PortWrapper.CommunicationError += OnInstrumentDetectionError;

                PortWrapper.Open();

                // Reflects only whether the port can send and receive right after Open, not
                // whether an instrument answered.
                InitSuccess = PortWrapper.ReadyToSendReceive;
            }
            catch (Exception e)
            {
                Log.WriteException(this, "Could not initialize", e);
            }

            Log.InitSuccess(this, InitSuccess);
            if (!InitSuccess)
            {
                Log.WriteLine("Instrument connection did not initialize successfully");
            }
        }

        public bool InitSuccess { get; private set; }

        /// <summary>
        /// Chooses a post-processing step from the profile of each downloaded chunk's first record
        /// settings.
        /// </summary>
        private readonly IPQDataPostProcessFactory dataPostProcessFactory = new PQDataPostProcessFactory();

        /// <summary>
        /// Replaced by the detected (or file-system) model; it is the source of the parser.
        /// </summary>
        private InstrumentProperties _instrumentProperties = InstrumentProperties.Default;

        public ProviderState State { get; private set; }
        #endregion Construction

        #region Factory Data
        /// <summary>
        /// Skips port discovery and uses the file system as the instrument. It follows the same
        /// steps as OnInstrumentDetected (parser, handlers, teardown of any earlier detection,
        /// InstrumentDetected), but leaves State as it is and does not put the port on standby.
        /// </summary>
        public void InitFakeFileSystem(string defaultRecordsFolder, int folderDepth, string scratchFolderPath)
        {
            var imd = new InstrumentDetectedEventArgs(
                new FileSystemFakeInstrumentProperties(defaultRecordsFolder, folderDepth, scratchFolderPath, _isDeveloperMode));
            _instrumentProperties = imd.InstrumentModel;

            _myParser = _instrumentProperties.GetParser(PortWrapper);
            AttachParserHandlers();
            DetachModelDetectionHandlers();
            _myModelDetection?.Dispose();
            InstrumentDetected?.Invoke(this, imd);
        }
        #endregion Factory Data

        #region DetectModelType

        /// <summary>
        /// Returns silently when the port did not initialize. The detection result arrives later
        /// through OnInstrumentDetected or OnInstrumentModelError, and both of those set State back
        /// to Idle.
        /// </summary>
        public void DetectInstrumentModel()
        {
            if (!InitSuccess)
            {
                return;
            }

            // Both discovery handlers work over the same PortWrapper that the parser will use
            // later.
            var instrumentDiscoveryHandlers = new List<IInstrumentDiscovery>()
            {
                new PowerPVInstrumentDiscovery(PortWrapper, new PowerMasterInstrumentFactory()),
                new PQAndVoltScannerDiscovery(PortWrapper)
            };

            var instrumentDiscoveryManager = new InstrumentDiscoveryManager(PortWrapper, instrumentDiscoveryHandlers);

            _myModelDetection = new DeviceTypeParser(instrumentDiscoveryManager);

            AttachModelDetectionHandlers();

            _myModelDetection.StartInstrumentDetection();

            State = ProviderState.InstrumentDetectionInProgress;
        }

        private void AttachModelDetectionHandlers()
        {
            _myModelDetection.ModelDetected += OnInstrumentDetected;
            _myModelDetection.ParsingError += OnInstrumentModelError;
        }

        /// <summary>
        /// Returns when detection was never started, so Dispose and InitFakeFileSystem can call it
        /// unconditionally.
        /// </summary>
        private void DetachModelDetectionHandlers()
        {
            if (_myModelDetection == null)
            {
                return;
            }

            _myModelDetection.ModelDetected -= OnInstrumentDetected;
            _myModelDetection.ParsingError -= OnInstrumentModelError;
        }
        #endregion DetectModelType

        #region RecordDownloadSingle
        /// <summary>
        /// Progress goes through Rx Sample, so at most one progress event per 50 ms window reaches
        /// OnProgressChanged, carrying the latest value of that window. The other parser events are
        /// forwarded unthrottled. The sampled subscription lives in _disposables, so it ends only
        /// when the provider is disposed.
        /// </summary>
        private void AttachParserHandlers()
        {
            _myParser.ParsingError += OnParserError;
            _myParser.RecordListDownloaded += OnRecordListDownloaded;
            _myParser.RecordDownloaded += OnSingleRecordDownloaded;
            _disposables.Add(
                Observable.FromEventPattern<ProgressUpdatedEventArgs>(
                    x => _myParser.ProgressChanged += x,
                    x => _myParser.ProgressChanged -= x)
                    .Sample(TimeSpan.FromMilliseconds(50))
                    .Subscribe(x => { OnProgressChanged(x.EventArgs); })
            );
            _myParser.RecordErased += OnRecordErased;
            _myParser.RecordErasedError += OnRecordErasedError;
        }

        /// <summary>
        /// Removes the five direct subscriptions; the sampled progress subscription is removed only
        /// through _disposables in Dispose.
        /// </summary>
        private void DetachParserHandlers()
        {
            if (_myParser != null)
            {
                _myParser.ParsingError -= OnParserError;
                _myParser.RecordListDownloaded -= OnRecordListDownloaded;
                _myParser.RecordDownloaded -= OnSingleRecordDownloaded;
                _myParser.RecordErased -= OnRecordErased;
                _myParser.RecordErasedError -= OnRecordErasedError;
            }
        }

        /// <summary>
        /// Like every Start method, this waits for the parser, starts the operation and sets State.
        /// On timeout it throws InvalidOperationException and leaves State unchanged. A parser must
        /// already exist, that is, InstrumentDetected must have been raised.
        /// </summary>
        public void StartRecordListSingleEntryDownload(RecordEntryInfo recEntryInfo)
        {
            if (WaitForParser())
            {
                _myParser.StartRecordListSingleEntryDownload(recEntryInfo);
                State = ProviderState.RecordListDownloadInProgress;
            }
            else
            {
                throw new InvalidOperationException("Parser thread can not restart");
            }
        }

        /// <summary>
        /// The list, its count and index 0 are stored before the parser starts, because
        /// OnRecordErased reads them to name each erased record. State stays Idle during deletion,
        /// so OnParserError attaches no record number.
        /// </summary>
        public void StartRecordsDelete(List<IRecordEntryInfo> recordsToDelete)
        {
            _recordsToErase = recordsToDelete;
            _recordsToEraseCnt = recordsToDelete.Count;
            _recordIndexBeingDownloaded = 0;

            if (WaitForParser())
            {
                _myParser.StartDeleteRecords(recordsToDelete);
                State = ProviderState.Idle;
            }
            else
            {
                throw new InvalidOperationException("Parser thread can not restart");
            }
        }

        public void StartRecordListDownload()
        {
            if (WaitForParser())
            {
                _myParser.StartRecordListDownload();
                State = ProviderState.RecordListDownloadInProgress;
            }
            else
            {
                throw new InvalidOperationException("Parser thread can not restart");
            }
        }

        /// <summary>
        /// Polls ReadyToStartParser every 5 ms and blocks the calling thread meanwhile. The 1000 ms
        /// budget is counted from the increments, not a clock: ready after three polls gives 15
        /// &lt; 1000 and returns true, while 200 polls without readiness give 1000 and return
        /// false.
        /// </summary>
        private bool WaitForParser()
        {
            Log.DebugWriteLine(this, "Waiting for parser to become ready");

            const int timeout = 1000;

            var incrementer = 0;
            while (!_myParser.ReadyToStartParser && incrementer < timeout)
            {
                Thread.Sleep(5);

                incrementer += 5;
            }

            if (incrementer < timeout)
            {
                Log.DebugWriteLine(this, "Parser is ready");

                return true;
            }

            Log.DebugWriteLine(this, "Parser not ready timeout");

            return false;
        }

        /// <summary>
        /// Start download selected records from the instrument
        /// </summary>
        /// <param name="recordsToDownload">list of the records that will be downloaded</param>
        public void StartRecordsDownload(IEnumerable<IRecordEntryInfo> recordsToDownload, bool keepPreviousRecords)
        {
            // Copied into an array so that indexing and Count stay stable while records download
            // one after another.
            StartRecordsDownload(recordsToDownload.ToArray(), keepPreviousRecords);
        }

        /// <summary>
        /// An empty list returns without starting the parser, and State and _myPqData are left as
        /// they were. Otherwise _myPqData is replaced by a fresh PQData with null properties,
        /// unless previous data is kept and exists; the properties are filled when the first record
        /// arrives.
        /// </summary>
        private void StartRecordsDownload(IList<IRecordEntryInfo> recordsToDownload, bool keepPreviousRecords)
        {
            _recordsToDownload = recordsToDownload;

            if (recordsToDownload.Count <= 0)
            {
                return;
            }

            if (keepPreviousRecords == false || _myPqData == null)
            {
                _myPqData = new PQData { PQDataProperties = null };
            }

            _recordIndexBeingDownloaded = 0;
            RequestParserStartAsync();
        }

        /// <summary>
        /// Completion arrives as FlashDataEventArgs through RecordDownloaded, and
        /// OnSingleRecordDownloaded passes it straight on to RecordsDownloaded.
        /// </summary>
        public void StartFlashDownload()
        {
            if (WaitForParser())
            {
                _myParser.StartFlashDownload();

                State = ProviderState.RecordsDownloadInProgress;
            }
            else
            {
                throw new InvalidOperationException("Parser thread can not restart");
            }
        }

        public void StartTestSequenceDownload()
        {
            // Only the Parser type supports test sequences; this check happens before any waiting
            // on the parser.
            var _myParserPP = _myParser as Parser;

            if (_myParserPP == null)
            {
               throw new InvalidOperationException("This parser does not support test sequence download");
            }

            if (WaitForParser())
            {
                _myParserPP.StartTestSequenceDownload();

                State = ProviderState.RecordsDownloadInProgress;
            }
            else
            {
                throw new InvalidOperationException("Parser thread can not restart");
            }
        }

        /// <summary>
        /// Runs RequestParserStart on a thread-pool thread through delegate BeginInvoke, so the
        /// caller never blocks in WaitForParser. Any exception there, including the timeout,
        /// becomes a NoData ParserError. Because State is already RecordsDownloadInProgress, that
        /// error carries the current record number.
        /// </summary>
        private void RequestParserStartAsync()
        {
            State = ProviderState.RecordsDownloadInProgress;
            Action action = () =>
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
            action.BeginInvoke(null, null);
            // Raised directly on the calling thread, not through the 50 ms sampler, so listeners
            // see progress reset to 0 before the parser starts.
            OnProgressChanged(new ProgressUpdatedEventArgs(0f, 0, 0));
        }

        private void RequestParserStart()
        {
            Log.DebugWriteLine(this, "RequestParserStart enter");

            if (WaitForParser())
            {
                // RecordsDownloadInProgress is set before the download starts so that OnParserError can
                // attach the current record number.
                State = ProviderState.RecordsDownloadInProgress;
                // Downloads exactly one record; the next one is requested from
                // OnSingleRecordDownloaded once this one has been merged.
                _myParser.StartRecordDownload(_recordsToDownload.ElementAt(_recordIndexBeingDownloaded));
            }
            else
            {
                throw new InvalidOperationException("Parser thread can not restart");
            }
        }
        
        /// <summary>
        /// Only PowerPVParser can be stopped; for any other parser this does nothing.
        /// </summary>
        public void RequestParserStop()
        {
            (_myParser as PowerPVParser)?.StopCommandor();
        }

        /// <summary>
        /// Returns data only after at least one record has been merged, because the index advances
        /// only after AddRecords; before that the result is null.
        /// </summary>
        public PQData GetPartialData()
        {
            if (_recordIndexBeingDownloaded > 0)
            {
                return _myPqData;
            }
            else
            {
                return null;
            }
        }
        #endregion RecordDownloadSingle

        #region Shutdown
        /// <summary>
        /// Public and static; in this class it is only written, reset to 0 by each constructor.
        /// </summary>
        public static int ShouldStop;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        // It gives your base class the opportunity to finalize.
        // Do not provide destructors in types derived from this class.
        ~InstrumentDataProvider()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        /// <summary>
        /// Closes the port before Dispose, which then detaches the error handler and closes it
        /// again.
        /// </summary>
        public void Close()
        {
            PortWrapper?.Close();

            Dispose();
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        private void Dispose(bool disposing)
        {
            // When called from the finalizer, only the two log lines run. Otherwise the progress
            // subscription is disposed first, then the parser, the detection object and the port,
            // and the remaining event handlers are detached after that.
            Log.DebugWriteLine(this, "Trying to shutdown");

            if (disposing)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                _disposables?.Dispose();
                _myParser?.Dispose();
                _myModelDetection?.Dispose();

                if (PortWrapper != null)
                {
                    PortWrapper.CommunicationError -= OnInstrumentDetectionError;
                    PortWrapper?.Close();
                }
                DetachModelDetectionHandlers();
                DetachParserHandlers();
            }

            Log.DebugWriteLine(this, "Shutdown successful");
        }
        #endregion Shutdown

        #region Events
        public event EventHandler InstrumentDetectionError;
        /// <summary>
        /// Raised for every port communication error after Initialize, not only during detection,
        /// and the error details are dropped.
        /// </summary>
        private void OnInstrumentDetectionError(object sender, InstrumentCommErrorEventArgs args)
        {
            InstrumentDetectionError?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<InstrumentDetectedEventArgs> InstrumentDetected;
        /// <summary>
        /// The parser's handlers are attached before InstrumentDetected is raised, so subscribers
        /// can start a download from inside that event. Detection handlers are removed before the
        /// detection object is disposed.
        /// </summary>
        private void OnInstrumentDetected(object sender, InstrumentDetectedEventArgs e)
        {
            State = ProviderState.Idle;
            _instrumentProperties = e.InstrumentModel;
            _myParser = _instrumentProperties.GetParser(PortWrapper);
            AttachParserHandlers();
            DetachModelDetectionHandlers();
            _myModelDetection?.Dispose();
            (PortWrapper as AsyncProcessor)?.Standby();
            InstrumentDetected?.Invoke(this, e);
        }

        public event EventHandler<ProviderProgressUpdatedEventArgs> ProgressChanged;
        /// <summary>
        /// Adds the entry number of the current record when the index is inside the download list,
        /// otherwise 0, for example after the last record or during deletion. It runs on the Rx
        /// sampling thread as well as on the download threads, and it reports whatever State is
        /// current.
        /// </summary>
        private void OnProgressChanged(ProgressUpdatedEventArgs e)
        {
            int recordEntryNumber = 0;

            if (_recordsToDownload != null && _recordIndexBeingDownloaded < _recordsToDownload.Count)
            {
                recordEntryNumber = _recordsToDownload.ElementAt(_recordIndexBeingDownloaded).RecordEntryNumber;
            }

            var progresUpdate = new ProviderProgressUpdatedEventArgs(
                e.Progress,
                State,
                recordEntryNumber,
                e.TotalBytesToDownload,
                e.ActualBytesDownloaded,
                e.StepInfo);

            ProgressChanged?.Invoke(this, progresUpdate);
        }


        /// <summary>
        /// Parsing errors handler
        /// </summary>
        public event EventHandler<ParsingErrorEventArgs> InstrumentModelError;
        /// <summary>
        /// Ends detection by setting State back to Idle before forwarding the error.
        /// </summary>
        private void OnInstrumentModelError(object sender, ParsingErrorEventArgs e)
        {
            State = ProviderState.Idle;

            if (InstrumentModelError != null)
            {
                InstrumentModelError(this, e);
            }
        }
        /// <summary>
        /// List of records is downloaded
        /// </summary>
        public event EventHandler<RecordListDownloadedEventArgs> RecordListDownloaded;
        /// <summary>
        /// Puts the port (when it is an AsyncProcessor) and the parser on standby, then sets State
        /// to Idle before listeners receive the list.
        /// </summary>
        private void OnRecordListDownloaded(object sender, RecordListDownloadedEventArgs e)
        {
            (PortWrapper as AsyncProcessor)?.Standby();
            _myParser.Standby();

            State = ProviderState.Idle;

            RecordListDownloaded?.Invoke(this, e);
        }

        /// <summary>
        /// Single record is downloaded
        /// </summary>
        protected virtual void OnSingleRecordDownloaded()
        {
            EventHandler<EventArgs> handler = SingleRecordImported;

            if(handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// async void: the post-process runs on the thread pool, and the rest continues after the
        /// await. Flash data ends the download at once. Missing data is reported as an error or
        /// ignored, depending on Tag. Otherwise the chunk is merged, and the next record is
        /// requested or the whole result is raised.
        /// </summary>
        private async void OnSingleRecordDownloaded(object sender, PQDataEventArgs e)
        {
            OnSingleRecordDownloaded();
            State = ProviderState.OperationFinished;
            Log.DebugWriteLine(this, "OnSingleRecordDownload begin");

            if (e is FlashDataEventArgs)
            {
                OnRecordsDownloaded(e);
                return;
            }

            // Without data, a null Tag reports NoData and SD_CARD_RESET reports an SD card error.
            // Any other Tag value returns without raising an event, leaving State at
            // OperationFinished.
            if (e.PQData == null)
            {
                if (e.Tag == null)
                {
                    OnParserError(sender, new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.NoData));
                }
                else if (EnumHelper<TransferErrorType>.ParseOrReturnDefault(e.Tag.ToString()) == TransferErrorType.SD_CARD_RESET)
                {
                    OnParserError(sender, new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.SDCard));
                }
                return;
            }

            // add data
            if (_myPqData.PQDataProperties == null)
            {
                // Created once per new _myPqData from the current user and time, with DateChanged
                // equal to DateCreated.
                _myPqData.PQDataProperties = new PQDataProperties
                {
                    Author = Environment.UserName,
                    DateCreated = DateTime.Now
                };
                _myPqData.PQDataProperties.DateChanged = _myPqData.PQDataProperties.DateCreated;
            }

            // Requires at least one entry in PQRecordSettings; its profile decides which
            // post-process runs.
            var post = dataPostProcessFactory.GetPostProcess(e.PQData.PQRecordSettings[0].Profile);
            await Task.Run(() => post.Process(e.PQData));
            // Runs on the post-processed chunk before its records are added to _myPqData.
            _myPqData.MergeIdenticalDefinitions(e.PQData);
            if (RescalePQDataUnitPrefixesOnDownload)
            {
                var prefixCalculator = new UnitPrefixCalculator();
                foreach (var record in e.PQData.PQDataRecords)
                {
                    prefixCalculator.Process(record);
                }                
            }

            AddRecords(e.PQData);

            // The chunk is disposed only after AddRecords has copied its records into _myPqData.
            e.PQData.Dispose();
            // Reports completion of the current record directly, bypassing the sampler. The index
            // is not incremented yet, so OnProgressChanged attaches this record's entry number
            // together with State OperationFinished.
            OnProgressChanged(new ProviderProgressUpdatedEventArgs(
                               1f,
                               State,
                               _recordsToDownload.ElementAt(_recordIndexBeingDownloaded).RecordEntryNumber));

            
            // With 3 records, finishing record 0 gives 1 < 3 and starts the next download;
            // finishing record 2 gives 3, which raises RecordsDownloaded with all the accumulated
            // data.
            if (++ _recordIndexBeingDownloaded < _recordsToDownload.Count)
            {
                RequestParserStartAsync();
            }
            else
            {
                OnRecordsDownloaded(new PQDataEventArgs(_myPqData));
            }
        }

        /// <summary>
        /// Error erasing one or more records
        /// </summary>
        public event EventHandler<EventArgs> RecordErasedError;
        /// <summary>
        /// Puts the port on standby and sets State to Idle before forwarding the error.
        /// </summary>
        private void OnRecordErasedError(object sender, EventArgs e)
        {
            (PortWrapper as AsyncProcessor)?.Standby();
            State = ProviderState.Idle;
            RecordErasedError?.Invoke(this, e);
        }

        /// <summary>
        /// A single record is erased
        /// </summary>
        public event EventHandler<RecordsDeleteEventArgs> RecordErased;
        /// <summary>
        /// Ignores the content of the parser's args and reports the file name, the count before
        /// decrement and the index before increment. With two records, the first event gives
        /// (name0, 2, 0) and the second gives (name1, 1, 1). The count then reaches 0, which raises
        /// RecordsEraseFinish with the parser's args.
        /// </summary>
        private void OnRecordErased(object sender, RecordsDeleteEventArgs e)
        {
            // send new event with record part info
            RecordErased?.Invoke(this,
                new RecordsDeleteEventArgs(
                    _recordsToErase[_recordIndexBeingDownloaded].FileName,
                    _recordsToEraseCnt--, _recordIndexBeingDownloaded++));

            // if there are no more records to erase, send RecordsErase event
            if (_recordsToEraseCnt == 0)
            {
                OnRecordsEraseFinished(e);
            }
        }

        public event EventHandler<EventArgs> SingleRecordImported;

        /// <summary>
        /// All records are erased from the instrument
        /// </summary>
        public event EventHandler<EventArgs> RecordsEraseFinish;
        private void OnRecordsEraseFinished(EventArgs e)
        {
            RecordsEraseFinish?.Invoke(this, e);
        }

        /// <summary>
        /// Adding individual records after download
        /// </summary>
        /// <param name="data"></param>
        private void AddRecords(PQData data)
        {
            // A SiteName given on the download entry overrides both SiteID and ActualSiteUsed.ID
            // on every record of the chunk; a null SiteName keeps the instrument's values.
            var records = data.PQDataRecords.ToList();
            foreach (var record in records)
            {
                if (_recordsToDownload[_recordIndexBeingDownloaded].SiteName != null)
                {
                    record.PQRecordProperties.SiteID = _recordsToDownload[_recordIndexBeingDownloaded].SiteName;

                    record.PQRecordProperties.ActualSiteUsed.ID = _recordsToDownload[_recordIndexBeingDownloaded].SiteName;
                }

                _myPqData.PQDataRecords.Add(record);
            }
        }

        /// <summary>
        /// All records are downloaded
        /// </summary>
        public event EventHandler<PQDataEventArgs> RecordsDownloaded;
        /// <summary>
        /// e holds either the flash data or the records accumulated in _myPqData; the port goes on
        /// standby and State goes to Idle before listeners run.
        /// </summary>
        private void OnRecordsDownloaded(PQDataEventArgs e)
        {
            (PortWrapper as AsyncProcessor)?.Standby();
            State = ProviderState.Idle;

            RecordsDownloaded?.Invoke(this, e);
        }

        public event EventHandler<ParsingErrorEventArgs> ParserError;
        /// <summary>
        /// Reached from parser events, from a failed asynchronous start and from a missing-data
        /// chunk. A record number is attached only during a records download with the index in
        /// range, and State is reset to Idle in every case before ParserError is raised.
        /// </summary>
        private void OnParserError(object sender, ParsingErrorEventArgs e)
        {
            if(State == ProviderState.RecordsDownloadInProgress && _recordsToDownload != null && _recordIndexBeingDownloaded < _recordsToDownload.Count)
            {
                e.RecordEntryNumber = _recordsToDownload.ElementAt(_recordIndexBeingDownloaded).RecordEntryNumber;
            }

            State = ProviderState.Idle;

            if (ParserError != null)
            {
                ParserError(this, e);
            }
        }
        #endregion Events
    }
}
