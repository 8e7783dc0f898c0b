/*
 * Closes device file handles one after another, numbered from 1 up to the handler limit. It
 * enqueues one CloseFileCmd at a time and enqueues the next only from the previous command's
 * callback. A failed close is treated the same as a successful one, so the batch finishes with
 * success once the last handle has been tried.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    internal class CloseFileHandlersBatch : CommandBatch
    {
        private readonly Queue<ICommand> _queue;
        private readonly int _protocolVersion;
        private readonly int _maxHandlers;
        /// <summary>
        /// Handle numbers start at 1. With a limit below 1, handle 1 is still closed once before
        /// the batch finishes.
        /// </summary>
        private int _currentHandler = 1;

        public CloseFileHandlersBatch(Queue<ICommand> queue, int protocolVersion, int maxHandlers)
        {
            _queue = queue;
            _protocolVersion = protocolVersion;
            _maxHandlers = maxHandlers;
        }

        public override void Start()
        {
            var closeFileCmd = new CloseFileCmd(_currentHandler, _protocolVersion)
            {
                FinishedCallbackSuccess = x => OnHandlerClosed(),
                FinishedCallbackError = OnRecordClosedError

            };
            _queue.Enqueue(closeFileCmd);
        }

        private void OnRecordClosedError(int obj)
        {
            OnHandlerClosed();
        }

        private void OnHandlerClosed()
        {
            if (_currentHandler < _maxHandlers)
            {
                _currentHandler++;
                Start();
                return;
            }

            Finish();
        }

        private void Finish()
        {
            FinishWithSuccess();
        }
    }
}
