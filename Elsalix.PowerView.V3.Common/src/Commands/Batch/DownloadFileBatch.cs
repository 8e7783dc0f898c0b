/*
 * Downloads a file segment in fixed-size blocks over a shared command queue, handing each block to
 * a get-handler and finishing with that handler's local file path. Start either opens the file
 * itself or reuses a handle supplied by the caller, and each successful chunk triggers the next
 * read until Transferred reaches FileSize. A handle opened here is closed before success is
 * reported, and a failed close re-enqueues the same close command. The static
 * InstrumentDataProvider.ShouldStop value of -1 acts as an abort flag, checked before the first
 * read and after each block.
 */
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Structures;
using Elsalix.PowerView.V3.Common.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    internal class DownloadFileBatch : CommandBatch<string, TransferErrorType>
    {
        /// <summary>
        /// Default request size per chunk, 512 KiB; GenerateReadCommand shrinks the last request to
        /// the bytes still missing.
        /// </summary>
        public static int BlockSizeBytes = 524288;

        private readonly Queue<ICommand> _commandQueue;
        private readonly FileEntry _fileEntry;
        private readonly IGetCommandHandler _optimizedGetHandler;
        /// <summary>
        /// Zero means this batch must open and later close the file itself; any other value is a
        /// handle owned by the caller, which this batch never closes.
        /// </summary>
        private readonly int _fileHandle;

        /// <summary>
        /// Created only when the file is opened here, so it is used only in branches guarded by
        /// _fileHandle == 0.
        /// </summary>
        private CloseFileCmd _closeFileCmd;

        private FileEntryTransferParams _fileEntryTransferParams;

        private readonly int _protocolVersion;

        public DownloadFileBatch(Queue<ICommand> commandQueue, FileEntry fileEntry, IGetCommandHandler optimizedGetHandler, int protocolVersion)
            :this(commandQueue, fileEntry, optimizedGetHandler, 0, protocolVersion)
        {}

        public DownloadFileBatch(Queue<ICommand> commandQueue, FileEntry fileEntry,
            IGetCommandHandler optimizedGetHandler, int fileHandle, int protocolVersion)
        {
            _commandQueue = commandQueue;
            _fileEntry = fileEntry;
            _optimizedGetHandler = optimizedGetHandler;
            _fileHandle = fileHandle;
            _protocolVersion = protocolVersion;
        }

        public override void Start()
        {
            // An abort that is already requested ends the batch here without reporting success or
            // error.
            if (InstrumentDataProvider.ShouldStop == -1)
            {
                return;
            }

            if (_fileHandle == 0)
            {
                var openFileCmd = new FallBackOpenFileBatch(_fileEntry.FileName, _protocolVersion, FileAccess.Read, _commandQueue);
                openFileCmd.FinishedCallbackSuccess = OpenFileCmd_Success;
                openFileCmd.FinishedCallbackError = () =>
                {
                    FinishWithError(TransferErrorType.CANT_GET_FILEHANDLE);
                };
                openFileCmd.Start();
            }
            else
            {
                _fileEntryTransferParams = new FileEntryTransferParams(_fileEntry, 0, _fileHandle, BlockSizeBytes, _protocolVersion); //No need to fix this value, because _fileEntry object is the segment from whole file (if part header or part body) and it contains exclusively what you want to transfer.
                GenerateReadCommand();
            }
        }

        private void OpenFileCmd_Success(int fileHandle)
        {
            _fileEntryTransferParams = new FileEntryTransferParams(_fileEntry, 0, fileHandle, BlockSizeBytes, _protocolVersion); //No need to fix this value, because _fileEntry object is the segment from whole file (if part header or part body) and it contains exclusively what you want to transfer.
            // The close command is prepared up front so it can be enqueued as soon as the last
            // block arrives or an abort is seen.
            _closeFileCmd = new CloseFileCmd(fileHandle, _protocolVersion);
            _closeFileCmd.FinishedCallbackSuccess = CloseFileCmd_Success;
            _closeFileCmd.FinishedCallbackError = CloseFileCmd_Error;

            GenerateReadCommand();
        }

        private void GenerateReadCommand()
        {
            // Clamps the request to the remaining bytes: with FileSize 1,200,000 the requests are
            // 524288, 524288 and then 151424 once Transferred is 1,048,576.
            if (_fileEntryTransferParams.NumberOfBytesRequested > _fileEntry.FileSize - _fileEntryTransferParams.Transferred)
            {
                _fileEntryTransferParams.NumberOfBytesRequested = (int)(_fileEntry.FileSize - _fileEntryTransferParams.Transferred);
            }

            // Each chunk gets a fresh CrcCalculator but shares the params object, whose
            // Transferred value drives the checks in ReadBlock_Success.
            var callback = new FallbackDownloadChunk(_fileEntryTransferParams, _commandQueue, new CrcCalculator());
            callback.FinishedCallbackSuccess = ReadBlock_Success;
            callback.FinishedCallbackError = FinishWithError;
            callback.Start();
        }

        /// <summary>
        /// Hides the base method so it can be bound as the chunk error callback in
        /// GenerateReadCommand; it forwards the error type unchanged.
        /// </summary>
        private new void FinishWithError(TransferErrorType obj)
        {
            base.FinishWithError(obj);
        }

        private void ReadBlock_Success(ReadFileArgs args)
        {
            var arr = args.Data.ToArray();

            if (InstrumentDataProvider.ShouldStop == -1)
            {
                // On abort a handle this batch opened is closed and neither success nor error is
                // reported here; CloseFileCmd_Success then finishes and resets ShouldStop to 0.
                if (_fileHandle == 0)
                {
                    _commandQueue.Enqueue(_closeFileCmd);
                }
                return;
            }
            
            // While fewer bytes than the segment size have arrived, the block is handed over and
            // another chunk is requested; an exact match hands it over as the last block instead.
            if (_fileEntryTransferParams.Transferred < _fileEntry.FileSize)
            {
                _optimizedGetHandler.HandleBlock(arr);
                GenerateReadCommand();
            }
            else if (_fileEntryTransferParams.Transferred == _fileEntry.FileSize)
            {
                _optimizedGetHandler.HandleLastBlock(arr);
            }
            else
            {
                FinishWithError(TransferErrorType.BYTE_TRANSFER_OVERFLOW);
            }

            // With a caller-owned handle, success is reported directly; otherwise it waits for
            // CloseFileCmd_Success after the close command runs.
            if (_fileEntryTransferParams.IsWholeFileTransfered)
            {
                if (_fileHandle == 0)
                {
                    _commandQueue.Enqueue(_closeFileCmd);
                    return;
                }
                FinishDownloadBatch(_optimizedGetHandler.GetLocalFilePath());
            }
        }

        private void CloseFileCmd_Success(int closedFileHandle)
        {
            FinishDownloadBatch(_optimizedGetHandler.GetLocalFilePath());
            InstrumentDataProvider.ShouldStop = 0;
        }

        private void CloseFileCmd_Error(int closedFileHandle)
        {
            // Retries by putting the same close command back on the queue, with no limit on the
            // number of attempts.
            _commandQueue.Enqueue(_closeFileCmd);
        }

        private void FinishDownloadBatch(string path)
        {
            FinishWithSuccess(path);
        }
    }
}
