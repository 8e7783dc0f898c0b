/*
 * Writes one chunk to a device file and retries when the device reports a checksum error. Any
 * other error, or too many retries, passes the write arguments to the error callback. Success
 * passes them on unchanged.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    internal class FallbackUploadChunk : CommandBatch<WriteFileCmdArgs, WriteFileCmdArgs>
    {
        private readonly Queue<ICommand> _queue;
        private readonly WriteFileCmdArgs _args;
        private readonly FileEntryTransferParams _transferParams;
        private const int MaxNumberOfTries = 5;
        /// <summary>
        /// Starts at 0 and is checked before it is raised, so values 0 through 5 pass. That allows
        /// six retries after the first write, seven writes in all.
        /// </summary>
        private int _currentReTry;

        public FallbackUploadChunk(Queue<ICommand> queue, WriteFileCmdArgs args, FileEntryTransferParams transferParams)
        {
            _queue = queue;
            _args = args;
            _transferParams = transferParams;
        }

        public override void Start()
        {
            // Each attempt builds a new command from the same arguments, so a retry resends the
            // same chunk.
            var cmd = new WriteFileCmd(_transferParams, _args)
            {
                FinishedCallbackSuccess = WriteFileCallbackSuccess,
                FinishedCallbackError = WriteCallbackError
            };
            _queue.Enqueue(cmd);
        }

        private void WriteCallbackError(WriteFileCmdArgs writeFileCmdArgs)
        {
            if (writeFileCmdArgs.Error == WriteFileCmd.ErrorType.CHKSUM)
            {
                if (_currentReTry <= MaxNumberOfTries)
                {
                    _currentReTry++;
                    Start();
                }
                else
                {
                    FinishedCallbackError.Invoke(writeFileCmdArgs);
                }
            }
            else
            {
                // Errors other than a checksum error are not retried.
                FinishedCallbackError.Invoke(writeFileCmdArgs);
            }
        }

        private void WriteFileCallbackSuccess(WriteFileCmdArgs writeFileCmdArgs)
        {
            FinishedCallbackSuccess.Invoke(writeFileCmdArgs);
        }
    }
}
