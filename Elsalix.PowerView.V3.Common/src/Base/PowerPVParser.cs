/*
 * Drives every exchange with the instrument through one Commandor: listing records, downloading a
 * record or snapshot into a temporary folder, and erasing records. Each operation queues a command
 * batch, and that batch's success or error callback either chains to the next step or raises the
 * matching base-class event. The record-list step fills _usableFileEntries, and the download and
 * delete steps depend on it, so the list must be fetched first. The static TempDirectory is chosen
 * again for each download and read by the path check and the file handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Binary2Xml;
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Commands.GetCommandHandler;
using Elsalix.PowerView.V3.Common.Converters;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Elsalix.PowerView.V3.Common.Specification;
using Elsalix.PowerView.V3.Common.Structures;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.Base
{
    public sealed class PowerPVParser : ParserBase
    {
        /// <summary>
        /// Holds the unfiltered directory listing from the last record-list download. It is null
        /// until OnDirCommandSuccessful runs.
        /// </summary>
        private IList<FileEntry> _usableFileEntries;
        private readonly Commandor _commandor;
        private readonly PQInstrument _instrument;

        /// <summary>
        /// This is static, so every parser instance shares it. Each download replaces it with a new
        /// random folder.
        /// </summary>
        public static string TempDirectory { get; set; }

        public PowerPVParser(Commandor commandor, PQInstrument instrument)
        {
            this._instrument = instrument;
            _commandor = commandor;
            // Every transfer progress report from the Commandor is turned into a ProgressChanged
            // event.
            _commandor.TransferProgressEvt += UpdateProgress;
        }

        private void UpdateProgress(object sender, EventArgs e)
        {
            // Senders that are not transfer commands report no byte counts, so they are ignored.
            if (!(sender is ITransferCommand transferCommand))
            {
                return;
            }

            // Gives a fraction, not a percentage. For example, 512 of 2048 bytes transferred gives
            // 0.25.
            var transferPercentage = (float) transferCommand.GetBytesTransferred()/ transferCommand.GetByteFileSize();
            OnProgressChanged(new ProgressUpdatedEventArgs(transferPercentage, transferCommand.GetByteFileSize(), transferCommand.GetBytesTransferred()));
        }

        public void StopCommandor()
        {
            _commandor.ForceStop();
        }

        public override void StartDeleteRecords(IList<IRecordEntryInfo> recordsToDelete)
        {
            _commandor.StartCommandor();
            // The erase batch receives the full unfiltered listing, not only the visible entries.
            var candidatesToDelete = GetCandidatesToDelete();

            var eraseBatch = new EraseAllBatch(_commandor.CommandQueue, recordsToDelete, candidatesToDelete);
            // Success reports the number of requested records as erased and 0 as the second count.
            eraseBatch.FinishedCallbackSuccess = x => { OnRecordErased(new RecordsDeleteEventArgs("", recordsToDelete.Count, 0)); };
            eraseBatch.FinishedCallbackError = OnRecordErasedError;
            eraseBatch.Start();
        }

        private IList<FileEntry> GetCandidatesToDelete()
        {
            return _usableFileEntries;
        }

        private void OnRecordErasedError()
        {
            OnRecordErasedError(null);
        }

        public override void StartRecordDownload(IRecordEntryInfo recordEntry)
        {
            FileSystemParser.TempDirectory = string.Empty;

            var callbackParams = new ProgressCallbacksParams
            {
                AnalyzeProgressCallback = AnalyzeProgressCallback,
                NormalizeProgressCallback = NormalizeProgressCallback,
                ReadProgressCallback = ReadProgressCallback,
                ConvertProgressCallback = ConvertProgressCallback
            };

            _commandor.StartCommandor();

            var wakeUpBatch = new WakeUpBatch(_commandor.CommandQueue);
            // The wake-up result decides whether to pause before the download request. Either way,
            // the request is made from inside this callback.
            wakeUpBatch.FinishedCallbackSuccess = response =>
            {
                if (response == 0)
                {
                    //no usb wake-up, wait a bit
                    var dummy = new ManualResetEvent(false);
                    // The two-second wait blocks the thread that runs this callback.
                    dummy.WaitOne(2000);
                }
                RequestDownload(recordEntry, callbackParams);
            };

            wakeUpBatch.Start();
        }

        private void RequestDownload(IRecordEntryInfo recordEntry, ProgressCallbacksParams callbackParams)
        {
            if (IsSnapshotRequested(recordEntry))
            {
                DownloadSnapshot(callbackParams);
            }
            else
            {
                DownloadRecord(recordEntry, callbackParams);
            }
        }

        private void DownloadRecord(IRecordEntryInfo recordEntry, ProgressCallbacksParams callbackParams)
        {
            // Single throws if no listed file, or more than one, has this name. So the record list
            // must have been downloaded first.
            var fileEntry = _usableFileEntries.Single(x => x.FileName == recordEntry?.FileName);
            var allPossibleFileEntries = fileEntry.GetAllPossibleFileEntries(_usableFileEntries).ToList();

            // The harmonics and interharmonics companions may be absent, which leaves them null.
            // If more than one entry matches the prefix, SingleOrDefault throws.
            var harFileEntry = allPossibleFileEntries.SingleOrDefault(x => x.FileName.StartsWith(fileEntry.GetHarmonicsFileEntryName()));
            var iHarFileEntry = allPossibleFileEntries.SingleOrDefault(x => x.FileName.StartsWith(fileEntry.GetInterharmonicsFileEntryName()));

            var topDir = Path.GetDirectoryName(fileEntry.FileName);

            // The dot is removed from the random name so the folder name has no extension.
            TempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName().Replace(".", ""));

            Directory.CreateDirectory(TempDirectory);

            // All three entries must resolve inside the new folder, and absent (null) entries
            // pass. On failure, a parsing error is raised and nothing is downloaded.
            if (!IsInsideTempDirectory(fileEntry) || !IsInsideTempDirectory(harFileEntry) || !IsInsideTempDirectory(iHarFileEntry))
            {
                OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.PARSING_FAILURE));
                return;
            }

            // The record's own subfolder is recreated under the temp folder so the handlers can
            // write to the same relative path.
            if (topDir.Length > 0)
            {
                Directory.CreateDirectory(Path.Combine(TempDirectory, topDir));
            }

            Log.DebugWriteLine("Files transferred to: " + TempDirectory);

            var target = new SameFolderTarget();
            var converterCallback = new BinaryToXmlConverterCallback(target, callbackParams.ConvertProgressCallback);

            var parsingProcessor = new TransferredFileProcessor(
                new BinToPQDataProcess(fileEntry.RecordType,
                    fileEntry.FileName,
                    callbackParams,
                    converterCallback,
                    TempDirectory));

            var binToPQData = new ProcessorContainter(new BinaryToXmlConverterSameFolder(new SameFolderTarget()));

            // The provider is built with a download batch for each of the three files, all writing
            // under TempDirectory.
            var fileProvider = GetInstrumentFileEntryProvider(recordEntry, fileEntry, harFileEntry, iHarFileEntry);

            var downloadAllBatch = new DownloadAllBatch(allPossibleFileEntries, fileEntry, fileProvider, parsingProcessor, binToPQData)
            {
                FinishedCallbackSuccess = OnRecordDownloaded,
                FinishedCallbackError = OnParsingError
            };

            // The provider and the batch reference each other, so this link must be made before
            // Start.
            fileProvider.SetFileEntryProvider(downloadAllBatch);

            downloadAllBatch.Start();
        }

        private static bool IsInsideTempDirectory(FileEntry entry)
        {
            // A missing companion file writes nothing, so there is nothing to check.
            if (entry == null)
            {
                return true;
            }

            // The trailing separator stops a sibling such as ".../abcd" from matching the base
            // ".../abc". GetFullPath resolves ".." segments, so a name like "../x" ends up outside
            // and fails. A rooted file name makes Path.Combine return that name, which also fails
            // the prefix test.
            var basePath = Path.GetFullPath(TempDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(TempDirectory, entry.FileName));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private InstrumentFileEntryProvider GetInstrumentFileEntryProvider(IRecordEntryInfo recordEntry, FileEntry fileEntry, FileEntry harFileEntry, FileEntry iHarfileEntry)
        {
            IGetCommandHandler downloadHandler = null;
            IGetCommandHandler downloadHarHandler = null;
            IGetCommandHandler downloadiHarHandler = null;

            if (null != fileEntry)
            {
                downloadHandler = new OptimisedGetHandler(Path.Combine(TempDirectory, fileEntry.FileName));
            }

            if (null != harFileEntry)
            {
                downloadHarHandler = new OptimisedGetHandler(Path.Combine(TempDirectory, harFileEntry.FileName));
            }

            if (null != iHarfileEntry)
            {
                downloadiHarHandler = new OptimisedGetHandler(Path.Combine(TempDirectory, iHarfileEntry.FileName));
            }

            CommandBatch<string, TransferErrorType> downloadRecord;
            CommandBatch<string, TransferErrorType> downloadHar;
            CommandBatch<string, TransferErrorType> downloadiHar;

            // A first and last record of 0 means the whole file is downloaded. Any other pair
            // downloads only that record range.
            if (recordEntry.FirstRecord == 0 && recordEntry.LastRecord == 0)
            {
                downloadRecord = new DownloadFileBatch( _commandor.CommandQueue, fileEntry, downloadHandler, _instrument.ProtocolVersion);
                downloadHar = new DownloadFileBatch( _commandor.CommandQueue, harFileEntry, downloadHarHandler, _instrument.ProtocolVersion );
                downloadiHar = new DownloadFileBatch( _commandor.CommandQueue, iHarfileEntry, downloadiHarHandler, _instrument.ProtocolVersion );
            }
            else
            {
                downloadRecord = new DownloadPartialFileBatch(_commandor.CommandQueue, fileEntry, recordEntry.FirstRecord, recordEntry.LastRecord, downloadHandler, _instrument.ProtocolVersion);
                downloadHar = new DownloadPartialFileBatch(_commandor.CommandQueue, harFileEntry, recordEntry.FirstRecord, recordEntry.LastRecord, downloadHarHandler, _instrument.ProtocolVersion);
                downloadiHar = new DownloadPartialFileBatch(_commandor.CommandQueue, iHarfileEntry, recordEntry.FirstRecord, recordEntry.LastRecord, downloadiHarHandler, _instrument.ProtocolVersion);
            }
            var instrumentFileEntryProvider = new InstrumentFileEntryProvider(_commandor.CommandQueue, TempDirectory, downloadRecord, downloadHar, downloadiHar, _instrument.ProtocolVersion);

            return instrumentFileEntryProvider;
        }

        private void DownloadSnapshot(ProgressCallbacksParams callbackParams)
        {
            // A snapshot gets its own fresh temp folder, like a record download.
            TempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName().Replace(".", ""));
            Directory.CreateDirectory(TempDirectory);

            var snapshotBatch = new DownloadSnapshotBatch( _commandor.CommandQueue, TempDirectory, _instrument.ProtocolVersion)
            {
                FinishedCallbackSuccess = path => OnDownloadSnapshotSuccess(callbackParams, path),
                FinishedCallbackError = OnParsingError
            };
            snapshotBatch.Start();
        }

        private void OnDownloadSnapshotSuccess(ProgressCallbacksParams callbackParams, string path)
        {
            var converter = new BinaryToXmlConverterSameFolder(new SameFolderTarget());

            var parsingProcessor = new TransferredFileProcessor(
                new BinToPQDataProcess(RecordType.Snapshot,
                    path,
                    callbackParams,
                    converter,
                    TempDirectory));

            // The snapshot file is converted synchronously inside the success callback, before the
            // download event is raised.
            var triggerData = parsingProcessor.Get(path);

            OnRecordDownloaded(new PQDataEventArgs(triggerData));
        }

        private static bool IsSnapshotRequested(IRecordEntryInfo recordEntry)
        {
            // A request counts as a snapshot only when it has both a record number of 0 and no
            // file name.
            return recordEntry.RecordEntryNumber == 0 && string.IsNullOrEmpty(recordEntry.FileName);
        }

        public override void StartRecordListDownload()
        {
            // File handles are closed first, and only on success does the directory listing
            // follow.
            var closeHandlerCommandBatch = new CloseFileHandlersBatch(_commandor.CommandQueue, _instrument.ProtocolVersion, 5);
            closeHandlerCommandBatch.FinishedCallbackSuccess = ExecuteDirCommand;
            closeHandlerCommandBatch.Start();
            _commandor.StartCommandor();
        }

        private void ExecuteDirCommand()
        {
            // The listing is filtered by UsableFileEntrySpecification before it reaches
            // OnDirCommandSuccessful.
            var dirCmd = new DirCmd(new UsableFileEntrySpecification());
            dirCmd.FinishedCallbackSuccess = OnDirCommandSuccessful;
            dirCmd.FinishedCallbackError = OnDirCommandError;
            _commandor.EnqueueCommand(dirCmd);
        }
                
        private void OnDirCommandSuccessful(IList<string> rawFileList)
        {
            var visibleFileSpecification = new VisibleFileSpecification();
            // Two lists are built: the usable list from every raw line, kept for downloads and
            // erases, and the visible subset shown to the user. The visible entries are
            // size-repaired against the usable list.
            var filterList = rawFileList.Where(visibleFileSpecification.IsSatisfiedBy).ToArray();
            var converter = new StringEntry2FileEntry();
            _usableFileEntries = converter.Create(rawFileList);
            var fileEntries = converter.Create(filterList);
            fileEntries = new FileEntrySizeRepair(_usableFileEntries, fileEntries).Repair();

            // Only the first visible entry with a virtual name sets the name-to-folder
            // substitution used for all entries.
            var probableMob = fileEntries.FirstOrDefault(x => !x.VirtualFileName.IsNullOrEmpty());
           
            var folderName = "";
            var invertVirtualName = "";
            if (probableMob != null)
            {
                folderName = new FileNamePresenter( probableMob.FileName).FolderName;
                invertVirtualName = probableMob.VirtualFileName;
            }

            foreach (var repaired in fileEntries)
            {
                // When an entry's path contains that virtual name, the name is swapped for the
                // folder name. For example, with virtual name "V" and folder "F", "V/a" gets the
                // virtual name "F/a". Every other entry gets its real file name.
                if (repaired.FileName.Contains(invertVirtualName) && invertVirtualName != "")
                {
                    var newPath = repaired.FileName;
                    newPath = newPath.Replace(invertVirtualName, folderName);
                    repaired.VirtualFileName = newPath;
                }
                else
                {
                    repaired.VirtualFileName = repaired.FileName;
                }
            }
            var onRecordListDownloaded = new RecordListDownloadedEventArgs(FileEntryToIntermediateConverter.Convert(fileEntries));
            OnRecordListDownloaded(onRecordListDownloaded);
        }

        private void OnDirCommandError()
        {
            OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.COMMAND_TIMEOUT));
        }

        public override void StartRecordListSingleEntryDownload(IRecordEntryInfo recordEntry)
        {
            _commandor.StartCommandor();

            // No command is sent. A single empty entry is reported at once.
            var recordList = new IntermediateData[] { new IntermediateData()};

            OnRecordListDownloaded(new RecordListDownloadedEventArgs(recordList));
        }

        private void OnParsingError(TransferErrorType transferError)
        {
            // Each transfer error maps to one parsing-error kind. DIRECTORY_EMPTY and any unlisted
            // value raise no event at all.
            switch (transferError)
            {
                case TransferErrorType.TIMEOUT:
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.COMMAND_TIMEOUT));
                    break;
                case TransferErrorType.MAX_CRC_EXCEEDED:
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.PARSING_FAILURE));
                    break;
                case TransferErrorType.CANT_GET_FILEHANDLE:
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.FILE_NOT_FOUND));
                    break;
                case TransferErrorType.BYTE_TRANSFER_OVERFLOW:
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.WRITE_PROTECTED));
                    break;
                case TransferErrorType.TRANSIENT_ACTIVE:
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.RECORDING_ACTIVE));
                    break;
                case TransferErrorType.DIRECTORY_EMPTY:
                    break;
                case TransferErrorType.SD_CARD_PROBLEM:
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.COMMAND_ERROR));
                    break;
                default:
                    return;
            }
        }
    }
}
