/*
 * Reads instrument record files from a local folder and serves them through the parser base's
 * list, download and delete operations. StartRecordListDownload scans the folder on a background
 * task, filters the paths through specifications and stores the usable entries in a field.
 * StartRecordDownload and StartDeleteRecords read that field, so the list must be loaded first. A
 * download creates a new scratch directory and picks a whole-file or record-range converter. It
 * then hands the work to a batch, whose callbacks raise the success event or a mapped
 * parsing-error event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.ChainOfResponsibility;
using Elsalix.PowerView.V3.Common.Commands.Batch;
using Elsalix.PowerView.V3.Common.Converters;
using Elsalix.PowerView.V3.Common.Native;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel;
using Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData;
using Elsalix.PowerView.V3.Common.Specification;
using Elsalix.PowerView.V3.Common.Structures;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.Base
{
    public class FileSystemParser : ParserBase
    {
        #region Private Fields

        /// <summary>
        /// Root folder that is scanned for records and that deleted files are removed from.
        /// </summary>
        private readonly string _sourceRecordsFolder;
        private readonly string _scratchFolderPath;
        /// <summary>
        /// When set, XML record files are listed and downloadable alongside the binary ones.
        /// </summary>
        private readonly bool _isDeveloperMode;
        /// <summary>
        /// Null until Import has run; holds every usable entry, visible or not, and shrinks as
        /// records are deleted.
        /// </summary>
        private ICollection<FileEntry> _usableFileEntries;
        /// <summary>
        /// Depth passed to the file explorer when scanning the source folder.
        /// </summary>
        private readonly int _folderDepth;

        #endregion Private Fields

        #region Public Accessors

        // ReSharper disable once MemberCanBePrivate.Global
        public static string TempDirectory { get; set; }

        // Constructor
        public FileSystemParser(string sourceRecordsFolder, int folderDepth, string scratchFolderPath, bool isDeveloperMode = false)
        {
            _sourceRecordsFolder = sourceRecordsFolder;
            _scratchFolderPath = scratchFolderPath;
            _isDeveloperMode = isDeveloperMode;
            _folderDepth = folderDepth;
        }

        #endregion Public Accessors

        #region Public Method
        public override void StartRecordDownload(IRecordEntryInfo recordEntry)
        {
            // Clears the static temp directory of PowerPVParser before this parser sets its own
            // static TempDirectory.
            PowerPVParser.TempDirectory = string.Empty;

            var progressCallbacksParams = new ProgressCallbacksParams
            {
                AnalyzeProgressCallback = AnalyzeProgressCallback,
                NormalizeProgressCallback = NormalizeProgressCallback,
                ReadProgressCallback = ReadProgressCallback,
                ConvertProgressCallback = ConvertProgressCallback
            };

            // Creates temp directory for import file
            if (!Directory.Exists(_scratchFolderPath) || !Utility.HasWriteAccessToFolder(_scratchFolderPath))
            {
                // The system temp path is the fallback when the scratch folder is missing or not
                // writable. The dot is removed from the random name so the folder has no
                // extension.
                TempDirectory = Path.Combine(Path.GetTempPath(),
                                             Path.GetRandomFileName().Replace(".", ""));
            }
            else
            {
                TempDirectory = Path.Combine(_scratchFolderPath,
                                             Path.GetRandomFileName().Replace(".", ""));
            }
            Directory.CreateDirectory(TempDirectory);

            // Single throws if no usable entry, or more than one, has the record's file name, and
            // fails if the list was never loaded.
            var fileEntry = _usableFileEntries.Single(x => x.FileName == recordEntry.FileName);
            FileSystemFileEntryProvider changeFileToImportProvider = new FileSystemFileEntryProvider(_sourceRecordsFolder);
            // A second converter into the same temp folder, handed to the processor container
            // rather than used for the main import.
            IBinaryToXmlConverter toXmlConverterSpecificFolder = new SpecificFolderBinaryToXmlConverter(TempDirectory);

            IBinaryToXmlConverter toXmlConverter;
            // A range of 0 to 0 means no record range was given, so the whole file is converted.
            // Any other pair converts only records FirstRecord through LastRecord.
            if (recordEntry.FirstRecord == 0 && recordEntry.LastRecord == 0) //backward compatibility
            {
                toXmlConverter = new BinaryToXmlConverterCallback(new SpecificTarget(TempDirectory), progressCallbacksParams.ConvertProgressCallback);
            }
            else
            {
                toXmlConverter = new BinaryToXmlConverterPartesCallback(new SpecificTarget(TempDirectory), 
                                                                        progressCallbacksParams.ConvertProgressCallback,
                                                                        recordEntry.FirstRecord,
                                                                        recordEntry.LastRecord);
            }
            var importFileProcessor = new TransferredFileProcessor(new BinToPQDataProcess(fileEntry.RecordType, fileEntry.FileName, progressCallbacksParams, toXmlConverter, TempDirectory));
            var processors = new ProcessorContainter(toXmlConverterSpecificFolder);

            Log.DebugWriteLine("Files imported to: " + TempDirectory);
            var parserBatch = new DownloadAllBatch(_usableFileEntries, fileEntry, changeFileToImportProvider, importFileProcessor, processors)
            {
                FinishedCallbackSuccess = OnRecordDownloaded,
                FinishedCallbackError = OnParsingError
            };
            // The provider needs the batch and the batch needs the provider, so the link is made
            // after construction and must come before Start.
            changeFileToImportProvider.SetFileEntryProvider(parserBatch);
            parserBatch.Start();
        }

        /// <summary>
        /// Deletes each record's files from the source folder: every usable file whose name
        /// starts with one of the record's name forms, as the instrument erase does. A file that
        /// cannot be deleted stops the deletion and reports the error.
        /// </summary>
        public override void StartDeleteRecords(IList<IRecordEntryInfo> recordsToDelete)
        {
            try
            {
                foreach (var record in recordsToDelete)
                {
                    // Builds the name forms of the record's file through a temporary FileEntry.
                    var names = new FileEntry { FileName = record.FileName }.GetAllPossibleFileEntryNames();
                    // Matching is by prefix, so any file whose name begins with one of the forms
                    // is removed. ToList copies the matches so that entries can be removed from
                    // the collection inside the loop.
                    foreach (var entry in _usableFileEntries.Where(x => names.Any(x.FileName.StartsWith)).ToList())
                    {
                        File.Delete(Path.Combine(_sourceRecordsFolder, entry.FileName));
                        _usableFileEntries.Remove(entry);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // Files deleted before the failure stay deleted and the remaining records are
                // skipped. Only the error event is raised.
                Log.WriteLine(e.Message);
                OnRecordErasedError(null);
                return;
            }
            // The count is the number of records requested, not the number of files deleted.
            OnRecordErased(new RecordsDeleteEventArgs("", recordsToDelete.Count, 0));
        }

        /// <summary>
        /// Translates transfer errors into parsing-error events. Any value without a case raises
        /// nothing.
        /// </summary>
        private void OnParsingError(TransferErrorType transferError)
        {
            switch (transferError)
            {
                case TransferErrorType.DIRECTORY_EMPTY:
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.RecordListEmpty));
                    break;
                case TransferErrorType.CANT_GET_FILEHANDLE:
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.RecordCorrupted));
                    break;
                case TransferErrorType.MAX_CRC_EXCEEDED:
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.MaxCrcExceeded));
                    break;
                case TransferErrorType.BYTE_TRANSFER_OVERFLOW:
                    OnParsingError(new ParsingErrorEventArgs(ParsingErrorEventArgs.ErrorType.ByteTransferOverflow));
                    break;
            }
        }


        public override void StartRecordListDownload()
        {
            // Returns at once; the result arrives later through OnRecordListDownloaded or a
            // parsing error, raised on a thread-pool thread.
            Task.Run(() => Import());
        }

        private void Import()
        {
            var visibleFileSpecification = new VisibleFileSpecification();
            var usableFileSpecification = new UsableFileSpecification();
            var usableXmlFileSpecification = new UsableXmlFileSpecification();
            var visibleXmlFileSpecification = new VisibleXmlFileSpecification();

            var stringEntry2FileEntry = new StringEntry2FileEntry();
            // A missing folder is reported the same way as an empty one.
            if (!Directory.Exists(_sourceRecordsFolder))
            {
                OnParsingError(TransferErrorType.DIRECTORY_EMPTY);
                return;
            }
            IFileExplorer<string> fileSystemExplorer = new FileSystemExplorer(_sourceRecordsFolder);

            // Paths become description strings, and only those that pass the usable-entry
            // specification are kept.
            var usableFileList = GetUsableFileList(fileSystemExplorer.GetFileList(_folderDepth, usableFileSpecification));
            if (_isDeveloperMode)
            {
                var usableXmlFileList = fileSystemExplorer.GetFileList(_folderDepth, usableXmlFileSpecification);
                // XML paths are added as bare paths, without the size and record info the binary
                // files get.
                EnumerableHelper.AddRange(usableFileList, usableXmlFileList);
            }

            // Entries are built from the full usable list, which later downloads and deletions
            // rely on.
            _usableFileEntries = stringEntry2FileEntry.Create(usableFileList);
            List<string> visibleAnimationWaveList = new List<string>();
            // The visible list is a subset of the usable list that passes the visibility
            // specification.
            visibleAnimationWaveList.AddRange(usableFileList.Where(visibleFileSpecification.IsSatisfiedBy));
            if (_isDeveloperMode)
            {
                visibleAnimationWaveList.AddRange(usableFileList.Where(visibleXmlFileSpecification.IsSatisfiedBy));
            }

            var list = stringEntry2FileEntry.Create(visibleAnimationWaveList);
            // Visible entries are adjusted against the full usable set.
            list = new FileEntrySizeRepair(_usableFileEntries, list).Repair();

            foreach (var fileEntry in list)
            {
                // Local files need no renaming, so the virtual name equals the real one.
                fileEntry.VirtualFileName = fileEntry.FileName;
            }

            var listDownloadedEventArgs = new RecordListDownloadedEventArgs(FileEntryToIntermediateConverter.Convert(list));
            OnRecordListDownloaded(listDownloadedEventArgs);

        }

        /// <summary>
        /// Builds strings of the form 'path' length, with the native record info appended for files
        /// that do not match the record-file-name specification.
        /// </summary>
        private static IList<string> GetUsableFileList(IEnumerable<string> fileList)
        {
            IList<string> output = new List<string>();
            var usableFileEntrySpecification = new UsableFileEntrySpecification();
            foreach (var path in fileList)
            {
                string info = string.Empty;
                try
                {
                    if (new Specification.InstrumentFileEntryParser.SelRecordFileNameSpecification().IsSatisfiedBy(path))
                    {
                        info = "'" + path + "' " + new FileInfo(path).Length;
                    }
                    else
                    {
                        // If FileInfo or the native read throws, info stays empty, because the
                        // assignment never completes.
                        info = "'" + path + "' " + new FileInfo(path).Length + " " + new NativeFacade(path).GetRecordInfo();
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteLine("FileSystemParser error: " + ex + "Info: " + info);
                }
                // An empty info string from a failed read is still tested by the specification.
                if (usableFileEntrySpecification.IsSatisfiedBy(info))
                {
                    output.Add(info);
                }
            }

            return output;
        }

        #endregion Public Method
    }
}
