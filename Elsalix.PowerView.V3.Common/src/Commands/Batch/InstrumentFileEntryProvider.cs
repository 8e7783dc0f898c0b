/*
 * Dispatches downloads of the device's file types and sends each outcome to one user object, with
 * one success method per type. Most types build a new DownloadFileBatch on the shared queue, with
 * a handler that writes into the temp directory under the entry's file name. The general record,
 * harmonics and interharmonics types instead restart batches injected through the constructor.
 * Each Prepare method only starts work, so results arrive later through callbacks. All failures
 * converge on the user's ForceFinish.
 */
using System.Collections.Generic;
using System.IO;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Commands.GetCommandHandler;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    /// <summary>
    /// Starts device file downloads and passes each result path or error to the user set through
    /// SetFileEntryProvider, which must be set before any download completes.
    /// </summary>
    internal class InstrumentFileEntryProvider : IFileEntryProvider
    {
        /// <summary>
        /// Every success and error callback reads this field at the moment it fires, without a
        /// check.
        /// </summary>
        private IFileEntryProviderUser _fileEntryProviderUser;
        /// <summary>
        /// Passed to every DownloadFileBatch created here, so all downloads put their commands on
        /// this one queue.
        /// </summary>
        private readonly Queue<ICommand> _commandQueue;
        /// <summary>
        /// Joined with each entry's FileName to form the local target path.
        /// </summary>
        private readonly string _tempDirectory;
        /// <summary>
        /// The same instance is reused on every call: PrepareForDownloadGeneral reassigns its
        /// callbacks and starts it again.
        /// </summary>
        private readonly CommandBatch<string, TransferErrorType> _mainDownloader;
        /// <summary>
        /// Reused by PrepareForDownloadHarmonics in the same way, with callbacks reassigned on
        /// every call.
        /// </summary>
        private readonly CommandBatch<string, TransferErrorType> _harDownloader;
        /// <summary>
        /// Reused by PrepareForDownloadInterharmonics, with callbacks reassigned on every call.
        /// </summary>
        private readonly CommandBatch<string, TransferErrorType> _iHarDownloader;
        /// <summary>
        /// Handed to every DownloadFileBatch this class creates.
        /// </summary>
        private readonly int _protocolVersion;

        /// <summary>
        /// Only stores its arguments; no download starts until a Prepare method is called.
        /// </summary>
        public InstrumentFileEntryProvider(Queue<ICommand> commandQueue, string tempDirectory,
            CommandBatch<string, TransferErrorType> mainDownloader,
            CommandBatch<string, TransferErrorType> harDownloader,
            CommandBatch<string, TransferErrorType> iHarDownloader,
            int protocolVersion)
        {
            _commandQueue = commandQueue;
            _tempDirectory = tempDirectory;
            _mainDownloader = mainDownloader;
            _harDownloader = harDownloader;
            _iHarDownloader = iHarDownloader;
            _protocolVersion = protocolVersion;
        }

        /// <summary>
        /// The entry is ignored; the injected main downloader already knows what to fetch. Its
        /// callbacks are overwritten on every call.
        /// </summary>
        public void PrepareForDownloadGeneral(FileEntry fileEntry)
        {
            // The callbacks are set before Start so that the outcome of this run is routed to this
            // provider.
            _mainDownloader.FinishedCallbackSuccess = DownloadRecord_Success;
            _mainDownloader.FinishedCallbackError = FinishWithError;
            _mainDownloader.Start();
        }

        public void PrepareForDownloadAlarms(FileEntry alarmEntry)
        {
            // Each file is saved in the temp directory under its device name, so a second download
            // of the same name overwrites the first.
            var alarmHandler = new OptimisedGetHandler(Path.Combine(_tempDirectory, alarmEntry.FileName));
            // A new batch per call, so concurrent downloads of different types keep separate
            // transfer state.
            var batch = new DownloadFileBatch(_commandQueue, alarmEntry, alarmHandler, _protocolVersion);

            batch.FinishedCallbackSuccess = DownloadAlarms_Success;
            batch.FinishedCallbackError = FinishWithError;
            batch.Start();
        }

        public void PrepareForDownloadEvents(FileEntry eventsEntry)
        {
            // Same setup as the alarms download; the outcome goes to the events callback instead.
            var eventsHandler = new OptimisedGetHandler(Path.Combine(_tempDirectory, eventsEntry.FileName));
            var batch = new DownloadFileBatch(_commandQueue, eventsEntry, eventsHandler, _protocolVersion);

            batch.FinishedCallbackSuccess = DownloadEvents_Success;
            batch.FinishedCallbackError = FinishWithError;
            batch.Start();
        }

        public void PrepareForDownloadRvc(FileEntry rvcEntry)
        {
            // The local path of the downloaded file is what DownloadRvc_Success later hands to the
            // user.
            var cmdHandler = new OptimisedGetHandler(Path.Combine(_tempDirectory, rvcEntry.FileName));
            var batch = new DownloadFileBatch(_commandQueue, rvcEntry, cmdHandler, _protocolVersion);

            batch.FinishedCallbackSuccess = DownloadRvc_Success;
            batch.FinishedCallbackError = FinishWithError;
            batch.Start();
        }

        public void PrepareForDownloadAvg(FileEntry avgEntry)
        {
            // Follows the common pattern: a temp-directory handler named after the entry, then a
            // fresh DownloadFileBatch.
            var handler = new OptimisedGetHandler(Path.Combine(_tempDirectory, avgEntry.FileName));
            var batch = new DownloadFileBatch(_commandQueue, avgEntry, handler, _protocolVersion);

            batch.FinishedCallbackSuccess = DownloadAvg_Success;
            batch.FinishedCallbackError = FinishWithError;
            batch.Start();
        }

        public void PrepareForDownloadHarmonics(FileEntry harFileEntry)
        {
            // Uses the injected harmonics batch instead of DownloadFileBatch; the entry argument
            // is unused.
            _harDownloader.FinishedCallbackSuccess = DownloadHarmonics_success;
            _harDownloader.FinishedCallbackError = FinishWithError;
            _harDownloader.Start();
           
        }

        public void PrepareForDownloadInterharmonics(FileEntry iHarFileEntry)
        {
            // Uses the injected interharmonics batch; the entry argument is unused.
            _iHarDownloader.FinishedCallbackSuccess = DownloadInterharmonics_success;
            _iHarDownloader.FinishedCallbackError = FinishWithError;
            _iHarDownloader.Start();
        }

        public void PrepareForDownloadTrl(FileEntry trlFile)
        {
            // The handler targets the TRL entry's own file name in the temp directory.
            var iHarmonicsHandler = new OptimisedGetHandler(Path.Combine(_tempDirectory, trlFile.FileName));
            var batch = new DownloadFileBatch(_commandQueue, trlFile, iHarmonicsHandler, _protocolVersion);

            batch.FinishedCallbackSuccess = DownloadTrl_success;
            batch.FinishedCallbackError = FinishWithError;
            batch.Start();
        }

        public void PrepareForDownloadSignallingEvents(FileEntry signallingEventsEntry)
        {
            // Signalling events use the common DownloadFileBatch path, not an injected batch.
            var handler = new OptimisedGetHandler(Path.Combine(_tempDirectory, signallingEventsEntry.FileName));
            var batch = new DownloadFileBatch(_commandQueue, signallingEventsEntry, handler, _protocolVersion);

            batch.FinishedCallbackSuccess = DownloadSignallingEvents_success;
            batch.FinishedCallbackError = FinishWithError;
            batch.Start();
        }

        public void PrepareForDownloadPar(FileEntry parFileEntry)
        {
            // The PAR file is fetched like the other entry-driven types; its result goes to
            // DownloadParSuccess.
            var handler = new OptimisedGetHandler(Path.Combine(_tempDirectory, parFileEntry.FileName));
            var batch = new DownloadFileBatch(_commandQueue, parFileEntry, handler, _protocolVersion);
            batch.FinishedCallbackSuccess = DownloadPar_Success;
            batch.FinishedCallbackError = FinishWithError;
            batch.Start();
        }

        public void PrepareForDownloadInr(FileEntry inrFileEntry)
        {
            // The INR entry is written to the temp directory under its device name.
            var handler = new OptimisedGetHandler(Path.Combine(_tempDirectory, inrFileEntry.FileName));
            var batch = new DownloadFileBatch(_commandQueue, inrFileEntry, handler, _protocolVersion);
            batch.FinishedCallbackSuccess = DownloadInr_Success;
            batch.FinishedCallbackError = FinishWithError;
            batch.Start();
        }

        public void PrepareForDownloadInrushList(FileEntry inrFileEntry)
        {
            // The setup matches PrepareForDownloadInr; only the success callback differs,
            // reporting to DownloadInrushGeneralListSuccess.
            var handler = new OptimisedGetHandler(Path.Combine(_tempDirectory, inrFileEntry.FileName));
            var batch = new DownloadFileBatch(_commandQueue, inrFileEntry, handler, _protocolVersion);
            batch.FinishedCallbackSuccess = DownloadInrushGeneralList_Success;
            batch.FinishedCallbackError = FinishWithError;
            batch.Start();
        }

        public void PrepareForDownloadSel(FileEntry selFileEntry)
        {
			// The SEL entry follows the same handler-and-batch steps; its result goes to
			// DownloadSelSuccess.
			var handler = new OptimisedGetHandler(Path.Combine(_tempDirectory, selFileEntry.FileName));
			var batch = new DownloadFileBatch(_commandQueue, selFileEntry, handler, _protocolVersion);
			batch.FinishedCallbackSuccess = DownloadSel_Success;
			batch.FinishedCallbackError = FinishWithError;
			batch.Start();
		}

        private void DownloadSel_Success(string obj)
        {
            // Each success forwarder passes the batch's result string to the user unchanged.
            _fileEntryProviderUser.DownloadSelSuccess(obj);
        }

        private void DownloadInrushGeneralList_Success(string obj)
        {
            _fileEntryProviderUser.DownloadInrushGeneralListSuccess(obj);
        }

        private void DownloadInr_Success(string obj)
        {
            _fileEntryProviderUser.DownloadInrSuccess(obj);
        }

        /// <summary>
        /// Replaces the user for all later callbacks, including those of downloads already running,
        /// because callbacks read the field when they fire.
        /// </summary>
        public void SetFileEntryProvider(IFileEntryProviderUser fileEntryProvider)
        {
            _fileEntryProviderUser = fileEntryProvider;
        }

        private void DownloadEvents_Success(string obj)
        {
            _fileEntryProviderUser.DownloadEventsSuccess(obj);
        }

        private void DownloadRvc_Success(string obj)
        {
            _fileEntryProviderUser.DownloadRvcSuccess(obj);
        }

        private void DownloadAvg_Success(string obj)
        {
            _fileEntryProviderUser.DownloadAvgSuccess(obj);
        }

        private void DownloadAlarms_Success(string obj)
        {
            _fileEntryProviderUser.DownloadAlarmsSuccess(obj);
        }

        private void DownloadRecord_Success(string obj)
        {
            _fileEntryProviderUser.DownloadRecordSuccess(obj);
        }

        private void DownloadPar_Success(string obj)
        {
            _fileEntryProviderUser.DownloadParSuccess(obj);
        }

        private void DownloadSignallingEvents_success(string obj)
        {
            _fileEntryProviderUser.DownloadSignallingEventsSuccess(obj);
        }

        private void DownloadTrl_success(string obj)
        {
            _fileEntryProviderUser.DownloadTrlSuccess(obj);
        }

        private void DownloadHarmonics_success(string obj)
        {
            _fileEntryProviderUser.DownloadHarmonicsSuccess(obj);
        }

        private void DownloadInterharmonics_success(string obj)
        {
            _fileEntryProviderUser.DownloadInterharmonicsSuccess(obj);
        }

        /// <summary>
        /// Every download type reports failure through this single ForceFinish path.
        /// </summary>
        private void FinishWithError(TransferErrorType obj)
        {
            // The transfer error type reaches the user unchanged, whichever download failed.
            _fileEntryProviderUser.ForceFinish(obj);
        }
    }
}
