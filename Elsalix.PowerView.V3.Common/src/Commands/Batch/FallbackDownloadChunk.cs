/*
 * Reads one chunk of an open device file and checks its CRC. On a match it advances the transfer's
 * byte count and returns the chunk. Timeouts and read errors with code zero clear the shared
 * queue, then queue a seek back to the transferred offset followed by a rebuilt read. A nonzero
 * error code reports SD_CARD_RESET instead. CRC mismatches also seek and reread until the try
 * limit, then the batch ends with TIMEOUT.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Utils;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    internal class FallbackDownloadChunk : CommandBatch<ReadFileArgs, TransferErrorType>
    {
        private const int MaxNumberOfTries = 5;
        private readonly FileEntryTransferParams _transferParams;
        private readonly Queue<ICommand> _commandQueue;
        private readonly CrcCalculator _crcCalculator;
        /// <summary>
        /// Rebuilt by GenerateSeek, so the read queued after a seek is a new command object rather
        /// than the one that failed.
        /// </summary>
        private ICommand _readFileCmd;
        /// <summary>
        /// Starts at 1, and CrcFail retries while it is at most 5. Five CRC failures each trigger a
        /// seek, and the sixth ends the batch.
        /// </summary>
        private int _currentTry = 1;


        public FallbackDownloadChunk(FileEntryTransferParams transferParams, Queue<ICommand> commandQueue, CrcCalculator crcCalculator)
        {
            _crcCalculator = crcCalculator;
            _transferParams = transferParams;
            _commandQueue = commandQueue;
            // The read is built up front so Start only has to queue it.
            GenerateReadFileCmd();
        }

        public override void Start()
        {
            _commandQueue.Enqueue(_readFileCmd);
        }

        private void GenerateReadFileCmd()
        {
            _readFileCmd = new ReadFileCmd(_transferParams)
            {
                FinishedCallbackSuccess = ReadFileCmd_Success,
                FinishedCallbackError = x => ReadFileCmd_Error(_readFileCmd),
                TimeoutCallback = ReadFileCmd_Timeout
            };
        }

        private void ReadFileCmd_Success(ReadFileArgs args)
        {
            // Recomputes the CRC over the received bytes and compares it with the CRC the device
            // sent with them.
            if (GetExpectedChecksum(args.Data) == args.Crc)
            {
                CrcSuccess(args);
            }
            else
            {
                CrcFail();
            }
        }

        private void ReadFileCmd_Error(ICommand failedCmd)
        {
            var errorArg = failedCmd.GetErrorArgument();

            // A nonzero code is not retried, and SD_CARD_RESET goes straight to the error
            // callback.
            if (errorArg != 0)
            {
                Log.WriteLine($"Received error code: {errorArg}");
                FinishedCallbackError.Invoke(TransferErrorType.SD_CARD_RESET);
            }
            else
            {
                // Clearing drops every pending command in the shared queue, not only this batch's,
                // so the seek runs next.
                _commandQueue.Clear();
                GenerateSeek(new FileSeekCmdArgs(_transferParams.FileHandle, _transferParams.Transferred));
            }
        }

        private void ReadFileCmd_Timeout()
        {
            _commandQueue.Clear();
            // Seeks to Transferred, the end of the bytes already accepted, so the same chunk is
            // read again.
            GenerateSeek(new FileSeekCmdArgs(_transferParams.FileHandle, _transferParams.Transferred));
            Log.WriteLine("Read file timeout... generating seek");
        }

        private void GenerateSeek(FileSeekCmdArgs seekArgs)
        {
            // Declared before assignment so the error lambda can pass the seek command itself to
            // the error check.
            ICommand cmd = null;
            cmd = new FileSeekCmd(seekArgs, _transferParams.ProtocolVersion)
            {
                FinishedCallbackSuccess = x => Start(),
                FinishedCallbackError = args => ReadFileCmd_Error(cmd),
                TimeoutCallback = () =>
                {
                    ReadFileCmd_Timeout();
                    Log.WriteLine("Seek timeout");
                }
            };

            _commandQueue.Enqueue(cmd);
            // Rebuilt after the seek is queued, so the Start that runs on seek success queues a
            // new read.
            GenerateReadFileCmd();
        }

        private void CrcSuccess(ReadFileArgs args)
        {
            // Advances the transferred count by the chunk length before reporting, so the next
            // chunk begins after this one.
            _transferParams.IncreaseBytesTransfered(args.Data.Count());
            FinishWithSuccess(args);
        }

        private void CrcFail()
        {
            Log.WriteLine("CRC failed.");

            if (_currentTry <= MaxNumberOfTries)
            {
                Log.WriteLine($"Failed try {_currentTry}, generating seek...");
                _currentTry++;
                GenerateSeek(new FileSeekCmdArgs(_transferParams.FileHandle, _transferParams.Transferred));
            }
            else
            {
                Log.WriteLine("Number of retries exceeded");
                NumberOfTriesExceeded();
            }
        }

        private void NumberOfTriesExceeded()
        {
            FinishWithError(TransferErrorType.TIMEOUT);
        }

        private int GetExpectedChecksum(IEnumerable<byte> data)
        {
            // ToArray hands the calculator a byte array built from the enumerable.
            return _crcCalculator.ComputeChecksum(data.ToArray());
        }
    }
}
