/*
 * Downloads one recording and its side files from an instrument, one request at a time, and merges
 * them into a single PQData set. Start requests the harmonics, interharmonics and par files that
 * exist and then the general record. DownloadRecordSuccess builds the data set from the general
 * record. After that, each success handler merges its file into that set and requests the next
 * side file that exists. The two flags stop signalling events or inrush from being fetched twice.
 * Finish scales the merged records and reports them.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Structures;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    /// <summary>
    /// Drives the download of one recording as a chain of callbacks: each success handler processes
    /// its file into the shared data set, then starts the next side file that exists, and the chain
    /// always ends in Finish.
    /// </summary>
    internal class DownloadAllBatch : CommandBatch<PQDataEventArgs, TransferErrorType>, IFileEntryProviderUser
    {
        /// <summary>
        /// Turns the local general record file into the PQData that every later step adds to.
        /// </summary>
        private readonly TransferredFileProcessor _mainRecordProcessor;

        /// <summary>
        /// Enumerated again by every existence check and Download helper, so a deferred query here
        /// would be re-run on each lookup.
        /// </summary>
        private readonly IEnumerable<FileEntry> _fileEntries;

        /// <summary>
        /// The recording's own entry; its Get*FileEntryName methods give the name prefix used to
        /// find each side file in _fileEntries.
        /// </summary>
        private readonly FileEntry _fileEntry;

        /// <summary>
        /// Set only by DownloadRecordSuccess; every other success handler, Finish and
        /// IsRvcSupported read it, so the main record must arrive before any side file is
        /// processed.
        /// </summary>
        private PQData _pqData;

        /// <summary>
        /// Receives every PrepareForDownload request; no method here waits for a download, and the
        /// chain moves on only inside the success handlers.
        /// </summary>
        private readonly IFileEntryProvider _iFileEntryProvider;

        /// <summary>
        /// Supplies one processor per side file type, each of which merges a downloaded file into
        /// _pqData.
        /// </summary>
        private readonly ProcessorContainter _processor;

        /// <summary>
        /// Set once signalling events are merged, so the inrush handler does not request them again
        /// when the events handler fetched them before inrush.
        /// </summary>
        private bool _signallingEventsProcessed;

        /// <summary>
        /// Set once inrush is merged, so the signalling handler does not request inrush again when
        /// inrush came first.
        /// </summary>
        private bool _inrushProcessed;


        /// <summary>
        /// Only stores the references; nothing is requested until Start is called.
        /// </summary>
        internal DownloadAllBatch(IEnumerable<FileEntry> fileEntries, FileEntry fileEntry, IFileEntryProvider iFileEntryProvider, 
            TransferredFileProcessor mainRecordProcessor, ProcessorContainter processor)
        {
            _fileEntries = fileEntries;
            _fileEntry = fileEntry;
            _iFileEntryProvider = iFileEntryProvider;
            _mainRecordProcessor = mainRecordProcessor;
            _processor = processor;
        }

        public override void Start()
        {
            // SingleOrDefault throws if two entries share the same prefix, so each side file name
            // must match at most one entry.
            var harmonics = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetHarmonicsFileEntryName()));
            var interharmonics = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetInterharmonicsFileEntryName()));
            var par = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetParFileEntryName()));

            // Harmonics, interharmonics and the par file come first, in that order, before the
            // general record is requested.
            if (harmonics != null)
            {
                DownloadHarmonics(harmonics);
            }
            else if (interharmonics != null)
            {
                DownloadInterharmonics(interharmonics);
            }
            else if (par != null)
            {
                _iFileEntryProvider.PrepareForDownloadPar(par);
            }
            else
            {
                // With none of these side files present, the general record is requested straight
                // away.
                _iFileEntryProvider.PrepareForDownloadGeneral(_fileEntry);
            }

        }

        /// <summary>
        /// Continues the chain after harmonics, checking only the files that come later in the
        /// order.
        /// </summary>
        void IFileEntryProviderUser.DownloadHarmonicsSuccess(string binaryPath)
        {
            // Harmonics are already done, so only the later two side files are looked up, each
            // with the same prefix match as in Start.
            var interharmonics = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetInterharmonicsFileEntryName()));
            var par = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetParFileEntryName()));

            if (interharmonics != null)
            {
                DownloadInterharmonics(interharmonics);
            }
            else if (par != null)
            {
                _iFileEntryProvider.PrepareForDownloadPar(par);
            }
            else
            {
                _iFileEntryProvider.PrepareForDownloadGeneral(_fileEntry);
            }
        }
       
        void IFileEntryProviderUser.DownloadInterharmonicsSuccess(string binaryPath)
        {
            // Only the par file can still come before the general record.
            var par = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetParFileEntryName()));

            if (par != null)
            {
                _iFileEntryProvider.PrepareForDownloadPar(par);
            }
            else
            {
                _iFileEntryProvider.PrepareForDownloadGeneral(_fileEntry);
            }
        }

        /// <summary>
        /// The par file is always the last one before the general record.
        /// </summary>
        void IFileEntryProviderUser.DownloadParSuccess(string binaryPath)
        {
            _iFileEntryProvider.PrepareForDownloadGeneral(_fileEntry);
        }

        /// <summary>
        /// Public unlike the other handlers, yet follows the same order: trl, then the inrush
        /// general list, then Finish.
        /// </summary>
        public void DownloadSelSuccess(string path)
        {
            // Sel comes late in the order, after rvc, so only trl and the inrush general list can
            // still follow.
            _processor.GetSelProcessor().Process(path, _pqData);

            if (TrlEntryExists())
            {
                DownloadTrl();
                return;
            }
            if (InrushGeneralListEntryExists())
            {
                DownloadInrushGeneralList();
                return;
            }

            Finish();
        }

        void IFileEntryProviderUser.DownloadAvgSuccess(string path)
        {
            // No avg request is made in this class; when this handler runs, it continues exactly
            // like the sel handler.
            _processor.GetAvgProcessor().Process(path, _pqData);

            if (TrlEntryExists())
            {
                DownloadTrl();
                return;
            }
            if (InrushGeneralListEntryExists())
            {
                DownloadInrushGeneralList();
                return;
            }

            Finish();
        }

        void IFileEntryProviderUser.DownloadTrlSuccess(string path)
        {
            // After trl only the inrush general list can remain.
            _processor.GetTrlProcessor().Process(path, _pqData);

            if (InrushGeneralListEntryExists())
            {
                DownloadInrushGeneralList();
                return;
            }

            Finish();
        }
        void IFileEntryProviderUser.DownloadInrushGeneralListSuccess(string path)
        {
            // The inrush general list is last in every order here, so Finish always follows it.
            _processor.GetInlProcessor().Process(path, _pqData);
            Finish();
        }

        /// <summary>
        /// After inrush the chain goes on to signalling events not yet processed, then rvc, then sel.
        /// </summary>
        void IFileEntryProviderUser.DownloadInrSuccess(string path)
        {
            _processor.GetInrushProcessor().Process(path, _pqData);
            // Set before choosing the next step, so a later signalling handler skips inrush.
            _inrushProcessed = true;

            // Example: from the events handler the order is signalling, then inrush; the flag is
            // already true here, so the chain goes on to rvc and does not fetch signalling again.
            if (!_signallingEventsProcessed && SignallingEventExists())
            {
                DownloadSignallingEvents();
            }
            else if (IsRvcSupported() && RvcEntryExists())
            {
                DownloadRvc();
            }
            else if (SelEntryExists())
            {
                DownloadSel();
            }
            else if (TrlEntryExists())
            {
                DownloadTrl();
            }
            else if (InrushGeneralListEntryExists())
            {
                DownloadInrushGeneralList();
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// Every caller checks SelEntryExists first with the same prefix, so sel is not null when
        /// it is requested.
        /// </summary>
        private void DownloadSel()
        {
            var sel = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetSelFileEntryName()));
            
            _iFileEntryProvider.PrepareForDownloadSel(sel);
        }

        private void DownloadHarmonics(FileEntry path)
        {
            _iFileEntryProvider.PrepareForDownloadHarmonics(path);
        }

        private void DownloadInterharmonics(FileEntry path)
        {
            _iFileEntryProvider.PrepareForDownloadInterharmonics(path);
        }

        /// <summary>
        /// A missing local file ends the chain here: neither Finish nor an error is raised.
        /// </summary>
        void IFileEntryProviderUser.DownloadRecordSuccess(string binaryPath)
        {
            // A path that does not exist locally leaves _pqData unset, and the chain stops here.
            if (!File.Exists(binaryPath)) return;
            // The only place _pqData is assigned; every processor and Finish use this instance.
            _pqData = _mainRecordProcessor.Get(binaryPath);

            // An extracted general record is complete by itself, so the side files are skipped.
            var generalRecordFileNameSpecification = new ExtractedGeneralRecordFileNameSpecification();

            if (generalRecordFileNameSpecification.IsSatisfiedBy(binaryPath))
            {
                Finish();
                return;
            }

            // Side files follow in this order: alarms, events, inrush, signalling events, rvc,
            // sel, trl, inrush general list; each success handler resumes from its own place in
            // the list.
            if (AlarmEntryExists())
            {
                // Alarms come first because the alarms handler resumes with events, inrush and the
                // rest.
                DownloadAlarms();
            }
            else if (EventEntryExists())
            {
                DownloadEvents();
            }
            else if (InrushEntryExists())
            {
                // Inrush comes before signalling here; the inrush handler then fetches signalling
                // events, because _signallingEventsProcessed is still false.
                DownloadInrush();
            }
            else if (SignallingEventExists())
            {
                DownloadSignallingEvents();
            }
            else if (IsRvcSupported() && RvcEntryExists())
            {
                // IsRvcSupported is evaluated before RvcEntryExists, so it reads the first record
                // even when no rvc entry exists.
                DownloadRvc();
            }
            else if (SelEntryExists())
            {
                DownloadSel();
            }
            else if (TrlEntryExists())
            {
                DownloadTrl();
            }
            else if (InrushGeneralListEntryExists())
            {
                DownloadInrushGeneralList();
            }
            else
            {
                Finish();
            }
        }

        private void DownloadTrl()
        {
            // Called only after TrlEntryExists returned true, so trl is found.
            var trl = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetTrlFileEntryName()));
            
            _iFileEntryProvider.PrepareForDownloadTrl(trl);
        }

        private void DownloadRvc()
        {
            // Called only after RvcEntryExists returned true, and only for instruments that
            // IsRvcSupported accepts.
            var rvc = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetRvcFileEntryName()));
            
            _iFileEntryProvider.PrepareForDownloadRvc(rvc);
        }

        private void DownloadAlarms()
        {
            // Reached only from DownloadRecordSuccess after AlarmEntryExists, so the entry is
            // present.
            var alarms = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetAlarmsFileEntryName()));
            _iFileEntryProvider.PrepareForDownloadAlarms(alarms);
        }

        private void DownloadInrush()
        {
            // Every caller checks InrushEntryExists first, so inr is not null.
            var inr = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetInrushFileEntryName()));
            _iFileEntryProvider.PrepareForDownloadInr(inr);
        }

        private void DownloadInrushGeneralList()
        {
            // Every caller checks InrushGeneralListEntryExists first, so inl is not null.
            var inl = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetInlFileEntryName()));
            _iFileEntryProvider.PrepareForDownloadInrushList(inl);
        }

        private void DownloadEvents()
        {
            var events = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetEventsFileEntryName()));
            _iFileEntryProvider.PrepareForDownloadEvents(events);
        }

        private void DownloadSignallingEvents()
        {
            // Callers check SignallingEventExists first; the inrush handler also skips this
            // request once the flag is set.
            var signallingEvents = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetSignallingEventsEntryName()));
            _iFileEntryProvider.PrepareForDownloadSignallingEvents(signallingEvents);
        }

        void IFileEntryProviderUser.DownloadAlarmsSuccess(string path)
        {
            // Alarms are only requested from the main record, so this handler resumes with events
            // and then follows the same order as DownloadRecordSuccess.
            _processor.GetAlarmProcessor().Process(path, _pqData);

            if (EventEntryExists())
            {
                DownloadEvents();
            }
            else if (InrushEntryExists())
            {
                DownloadInrush();
            }
            else if (SignallingEventExists())
            {
                DownloadSignallingEvents();
            }
            else if (IsRvcSupported() && RvcEntryExists())
            {
                DownloadRvc();
            }
            else if (SelEntryExists())
            {
                DownloadSel();
            }
            else if (TrlEntryExists())
            {
                DownloadTrl();
            }
            else if (InrushGeneralListEntryExists())
            {
                DownloadInrushGeneralList();
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// After events, signalling events come before inrush, unlike the order used from the main
        /// record and alarms.
        /// </summary>
        void IFileEntryProviderUser.DownloadEventsSuccess(string path)
        {
            // Signalling events are merged before inrush along this path. The signalling handler
            // then fetches inrush, because _inrushProcessed is false, and the inrush handler skips
            // signalling, because _signallingEventsProcessed is true.
            _processor.GetEventsProcessor().Process(path, _pqData);

            if (SignallingEventExists())
            {
                DownloadSignallingEvents();
            }
            else if (InrushEntryExists())
            {
                DownloadInrush();
            }
            else if (IsRvcSupported() && RvcEntryExists())
            {
                DownloadRvc();
            }
            else if (SelEntryExists())
            {
                DownloadSel();
            }
            else if (TrlEntryExists())
            {
                DownloadTrl();
            }
            else if (InrushGeneralListEntryExists())
            {
                DownloadInrushGeneralList();
            }
            else 
            {
                Finish();
            }
        }

        void IFileEntryProviderUser.DownloadSignallingEventsSuccess(string path)
        {
            _processor.GetSignallingProcessor().Process(path, _pqData);
            // Set before choosing the next step, so the inrush handler that may follow does not
            // fetch signalling again.
            _signallingEventsProcessed = true;

            // Example: from the main record the order is inrush, then signalling; _inrushProcessed
            // is already true here, so the chain goes to rvc and does not repeat inrush.
            if (!_inrushProcessed && InrushEntryExists())
            {
                DownloadInrush();
            }
            else if (IsRvcSupported() && RvcEntryExists())
            {
                DownloadRvc();
            }
            else if (SelEntryExists())
            {
                DownloadSel();
            }
            else if (TrlEntryExists())
            {
                DownloadTrl();
            }
            else if (InrushGeneralListEntryExists())
            {
                DownloadInrushGeneralList();
            }
            else
            {
                Finish();
            }
        }

        void IFileEntryProviderUser.DownloadRvcSuccess(string path)
        {
            // After rvc the remaining order is sel, trl, then the inrush general list.
            _processor.GetRvcProcessor().Process(path, _pqData);

            if (SelEntryExists())
            {
                DownloadSel();
            }
            else if (TrlEntryExists())
            {
                DownloadTrl();
            }
            else if (InrushGeneralListEntryExists())
            {
                DownloadInrushGeneralList();
            }
            else
            {
                Finish();
            }
        }


        /// <summary>
        /// Applies unit prefix scaling to every record except status records, then reports the
        /// merged data set.
        /// </summary>
        public void Finish()
        {
            // A new calculator is created for each Finish, so no scaling state carries over
            // between calls.
            var unitPrefixCalculator = new UnitPrefixCalculator();
            foreach (var record in _pqData.PQDataRecords)
            {
                // Status records keep their values as they are; every other record is scaled one
                // at a time, in place.
                if (record.PQRecordProperties.MainType != RecordMainType.PQDIF_STATUS)
                {
                    unitPrefixCalculator.Process(record);
                }
            }

            // The same PQData instance built from the main record and side files is handed to the
            // success callback.
            FinishWithSuccess(new PQDataEventArgs(_pqData));
        }

        /// <summary>
        /// Ends without scaling, passing the given object along with whatever data has been
        /// gathered so far.
        /// </summary>
        public void ForceFinish(object obj)
        {
            // The data set passed on may still be null if the main record was never processed.
            FinishWithSuccess(new PQDataEventArgs(_pqData, obj));
        }

        private bool InrushGeneralListEntryExists()
        {
            // Same prefix match as DownloadInrushGeneralList, so a true result means that helper
            // finds the entry.
            return _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetInlFileEntryName())) != null;
        }

        private bool AlarmEntryExists()
        {
            var alarm = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetAlarmsFileEntryName()));
            // Uses the same prefix as DownloadAlarms, so the two always agree.
            return alarm != null;
        }

        private bool EventEntryExists()
        {
            var events = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetEventsFileEntryName()));
            // Uses the same prefix as DownloadEvents, so the two always agree.
            return events != null;
        }

        private bool RvcEntryExists()
        {
            var rvc = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetRvcFileEntryName()));
            // Uses the same prefix as DownloadRvc, so the two always agree.
            return rvc != null;
        }

        private bool InrushEntryExists()
        {
            var inr = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetInrushFileEntryName()));
            // Uses the same prefix as DownloadInrush, so the two always agree.
            return inr != null;
        }

        private bool SignallingEventExists()
        {
            var signallingEvents = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetSignallingEventsEntryName()));
            // Uses the same prefix as DownloadSignallingEvents, so the two always agree.
            return signallingEvents != null;
        }

        private bool SelEntryExists()
        {
            var sel = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetSelFileEntryName()));
            // Uses the same prefix as DownloadSel, so the two always agree.
            return sel != null;
        }

        private bool TrlEntryExists()
        {
            var trl = _fileEntries.SingleOrDefault(x => x.FileName.StartsWith(_fileEntry.GetTrlFileEntryName()));
            // Uses the same prefix as DownloadTrl, so the two always agree.
            return trl != null;
        }

        /// <summary>
        /// Reads the first record's instrument, so the data set must hold at least one record.
        /// </summary>
        private bool IsRvcSupported()
        {
            // Support is decided by the normalized file version of the instrument recorded in
            // record 0, and that result applies to the whole data set.
            return SupportedSettingsProvider.IsRVCSupported(_pqData.PQDataRecords[0].PQRecordProperties.ActualInstrumentUsed.FileVersionNormalized);
        }
    }
}
