/*
 * Downloads a file's header plus a contiguous range of fixed-size records by chaining queued
 * commands: open the file, read its header and record sizes, download the header, seek to the
 * first record, download the records, then close. Both downloads reuse the one handle opened in
 * Start, so the inner DownloadFileBatch never opens or closes the file, and both send their blocks
 * to the same get-handler. Each step starts the next from its success callback, and any failure
 * ends the batch with an error. Success carries the path returned by the body download.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Structures;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    internal class DownloadPartialFileBatch : CommandBatch<string, TransferErrorType>
    {
        private readonly Queue<ICommand> _commandQueue;
        private readonly FileEntry _wholeFileEntry;
        /// <summary>
        /// Record numbers are 1-based, since the seek offset subtracts one from _firstRecord.
        /// </summary>
        private readonly int _firstRecord;
        private readonly int _lastRecord;
        private readonly IGetCommandHandler _optimisedGetHandler;

        /// <summary>
        /// Set in FileInfo_Success and read later for the seek offset and the body size, so those
        /// steps depend on the file info arriving first.
        /// </summary>
        private FileInfoArgs _fileInfoArgs;
        private CloseFileCmd _closeFileCmd;

        private int _fileHandle;

        private string _filename;

        private readonly int _protocolVersion;

        public DownloadPartialFileBatch(Queue<ICommand> commandQueue, FileEntry wholeFileEntry, int firstRecord, int lastRecord,
            IGetCommandHandler optimisedGetHandler, int protocolversion)
        {
            _commandQueue = commandQueue;
            _wholeFileEntry = wholeFileEntry;
            _firstRecord = firstRecord;
            _lastRecord = lastRecord;
            _optimisedGetHandler = optimisedGetHandler;
            _protocolVersion = protocolversion;
        }

        public override void Start()
        {
            var openFileCmd = new FallBackOpenFileBatch(_wholeFileEntry.FileName,_protocolVersion,FileAccess.Read,_commandQueue);
            openFileCmd.FinishedCallbackSuccess = OpenFileCmd_Success;
            openFileCmd.FinishedCallbackError = () =>
            {
                FinishWithError(TransferErrorType.CANT_GET_FILEHANDLE);
                return;
            };
            openFileCmd.Start();
        }

        /// <summary>
        /// Opens successfully file for reading, now gets File Info.
        /// </summary>
        /// <param name="fileHandle">The file handle of the file that was opened successfully. </param>
        private void OpenFileCmd_Success(int fileHandle)
        {
            _fileHandle = fileHandle;

            // Queued rather than started directly, so it runs whenever the shared queue reaches
            // it.
            var _fileInfoCmd = new FileInfoCmd(fileHandle);
            _fileInfoCmd.FinishedCallbackSuccess = FileInfo_Success;
            _fileInfoCmd.FinishedCallbackError = () =>
            {
                FinishWithError(TransferErrorType.NONE);
                return;
            };
            _commandQueue.Enqueue(_fileInfoCmd);
        }

        /// <summary>
        /// File successfully closed, finishes with the downloaded file name.
        /// </summary>
        private void CloseFile_Success(int obj)
        {
            FinishWithSuccess(_filename);
        }

        /// <summary>
        /// Header section downloaded, now seeks to the beginning of the first record.
        /// </summary>
        private void DownloadHeader_Success(string obj)
        {
            // Example: HeaderSize 100, RecordSize 20 and _firstRecord 3 give an offset of 100 + 2
            // * 20 = 140, which skips records 1 and 2.
            var firstRecordOffset = _fileInfoArgs.HeaderSize + (_firstRecord - 1) * _fileInfoArgs.RecordSize;
            var fileSeekCmd = new FileSeekCmd(new FileSeekCmdArgs(_fileHandle, firstRecordOffset), _protocolVersion);
            fileSeekCmd.FinishedCallbackSuccess = SeekFirstRecord_Success;
            fileSeekCmd.FinishedCallbackError = (FileSeekCmdArgs args) =>
            {
                FinishWithError(TransferErrorType.NONE);
                return;
            };
            _commandQueue.Enqueue(fileSeekCmd);
        }

        /// <summary>
        /// Seeking to the beginning of the first record.
        /// </summary>
        /// <param name="fileSeekCmdArgs"></param>
        private void SeekFirstRecord_Success(FileSeekCmdArgs fileSeekCmdArgs)
        {

            // Example: RecordSize 20, _firstRecord 3 and _lastRecord 7 give 20 * 4 = 80 bytes,
            // covering records 3 to 6.
            var bodyEntry = new FileEntry
            {
                FileSize = _fileInfoArgs.RecordSize * (_lastRecord - _firstRecord), //size of record that starts at the beginning of the first and ends at the beginning of the last specified record.
                FileName = _wholeFileEntry.FileName
            };

            // Passing the open handle makes the inner batch read from the seek position and skip
            // both opening and closing the file.
            var batch = new DownloadFileBatch(_commandQueue, bodyEntry, _optimisedGetHandler, _fileHandle, _protocolVersion);
            batch.FinishedCallbackSuccess = DownloadBody_Success;
            batch.FinishedCallbackError = type =>
            {
                FinishWithError(TransferErrorType.NONE);
                return;
            };
            batch.Start();
        }

        /// <summary>
        /// Records successfully downloaded, closing the file to signal to TIM3HDouble that transfer is finalized.
        /// </summary>
        /// <param name="fileName"></param>
        private void DownloadBody_Success(string fileName)
        {
            // Kept until the close succeeds, because CloseFile_Success reports it as the result.
            _filename = fileName;
            _closeFileCmd = new CloseFileCmd(_fileHandle, _protocolVersion);
            _closeFileCmd.FinishedCallbackSuccess = CloseFile_Success;
            _closeFileCmd.FinishedCallbackError = (int x) =>
            {
                FinishWithError(TransferErrorType.NONE);
                return ;
            };
            _commandQueue.Enqueue(_closeFileCmd);
        }

        private void FileInfo_Success(FileInfoArgs fileInfoArgs)
        {
            _fileInfoArgs = fileInfoArgs;

            // The header entry spans exactly HeaderSize bytes, so the inner batch stops at the
            // header's end before the seek step runs.
            var headerEntry = new FileEntry
            {
                FileSize = _fileInfoArgs.HeaderSize,
                FileName = _wholeFileEntry.FileName
            };

            var batch = new DownloadFileBatch(_commandQueue, headerEntry, _optimisedGetHandler, _fileHandle, _protocolVersion);
            batch.FinishedCallbackSuccess = DownloadHeader_Success;
            // The inner batch's error type is not forwarded; this batch always reports NONE when
            // the header download fails.
            batch.FinishedCallbackError = type =>
            {
                FinishWithError(TransferErrorType.NONE);
                return ;
            };
            batch.Start();
        }
    }
}
