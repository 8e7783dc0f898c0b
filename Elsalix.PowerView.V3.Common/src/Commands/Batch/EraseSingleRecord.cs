/*
 * Deletes a list of device files in order, enqueuing one DelCmd per file. The next delete is
 * enqueued only after the previous one reports success. The first failed delete ends the batch
 * with an error and leaves the remaining files untouched. The success callback fires once, after
 * the last file.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    public class EraseSingleRecord : CommandBatch
    {
        private readonly Queue<ICommand> _commandQueue;
        private readonly IList<FileEntry> _entries;
        private int _index;

        public EraseSingleRecord(Queue<ICommand> commandQueue, IList<FileEntry> entries)
        {
            _commandQueue = commandQueue;
            _entries = entries;
        }

        public override void Start()
        {
            // The list must be non-empty, because the first Start reads element 0 without
            // checking.
            var delCmd = new DelCmd(_entries[_index].FileName)
            {
                FinishedCallbackSuccess = x =>  OnRecordErased(),
                FinishedCallbackError = OnRecordErasedError
            };
            _commandQueue.Enqueue(delCmd);
        }

        private void OnRecordErasedError(string obj)
        {
            FinishWithError();
        }

        private void OnRecordErased()
        {
            if (_index < _entries.Count - 1)
            {
                _index++;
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
