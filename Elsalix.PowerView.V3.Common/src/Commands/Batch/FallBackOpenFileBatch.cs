/*
 * Opens a device file with the given access and returns its handle. When the open is refused, it
 * closes a handle and queues the open again after each successful close. The handle number to
 * close grows by one per refusal. A failed close moves on to the next number, and CloseFile gives
 * up with an error once the number passes 5.
 */
using Elsalix.PowerView.V3.Common.Commands.Base;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    public class FallBackOpenFileBatch : CommandBatch<int>
    {
        private readonly string _fileName;
        private readonly FileAccess _fileAccess;
        private readonly Queue<ICommand> _commandQueue;
        /// <summary>
        /// Starts at 0, so the first refusal targets handle 1.
        /// </summary>
        private int _currentHandle;
        private readonly int _protocolVersion;
        private int _retryNo;
        private const int NumberOfRetries = 5;

        public FallBackOpenFileBatch(string fileName, int protocolVersion, FileAccess fileAccess, Queue<ICommand> commandQueue)
        {
            _fileName = fileName;
            _fileAccess = fileAccess;
            _commandQueue = commandQueue;
            _protocolVersion = protocolVersion;
        }

        public override void Start()
        {
            var cmd = new OpenFileCmd(_fileName, _fileAccess, _protocolVersion)
            {
                FinishedCallbackSuccess = OpenFileCmd_OnSuccess,
                FinishedCallbackError = OpenFileCmd_OnError
            };

            _commandQueue.Enqueue(cmd);
        }

        private void CloseFile(int fileHandle)
        {
            // Handle numbers above NumberOfRetries (5) end the batch with an error. For example, a
            // counter pushed to 6 by refusals queues no close.
            if (fileHandle > NumberOfRetries)
            {
                NumberOfTriesExceeded();
                return;
            }

            var cmd = new CloseFileCmd(fileHandle, _protocolVersion)
            {
                FinishedCallbackSuccess = CloseFileCmd_OnSuccess,
                FinishedCallbackError = CloseFileCmd_OnError
            };

            _commandQueue.Enqueue(cmd);
        }

        private void NumberOfTriesExceeded()
        {
            FinishWithError();
        }

        private void OpenFileCmd_OnSuccess(OpenFileCmdArgs args)
        {
           FinishWithSuccess(args.FileHandle);
        }

        private void OpenFileCmd_OnError(OpenFileCmdArgs args)
        {
            // Raised on every refusal, so successive refusals close handles 1, 2, 3 and so on.
            _currentHandle++;
            // Both branches close _currentHandle, so the HandlersToClose count only chooses the
            // route.
            if (args.HandlersToClose > 0)
            {
				CloseFileHandlers(args.HandlersToClose);
				return;
            }
			CloseFile(_currentHandle);
		}

		private void CloseFileHandlers(int args)
		{
			// Closes one handle per refusal, by the current handle number; the close that
			// succeeds queues another open.
			CloseFile(_currentHandle);
		}

        private void CloseFileCmd_OnError(int param)
        {
            if (_retryNo > NumberOfRetries)
            {
                NumberOfTriesExceeded();
            }
            _retryNo++;
            // A failed close targets the next number, so handle 2 failing queues a close of 3.
            CloseFile(param + 1);
        }

        private void CloseFileCmd_OnSuccess(int fileHandle)
        {
            // A successful close queues a fresh open of the same file, which restarts the cycle.
            Start();
        }
    }
}
