/*
 * Erases every device file that belongs to each listed record, one record at a time. For the
 * current record it expands the record's file name into all possible name prefixes and gathers the
 * usable file entries that start with any of them. It hands that list to an EraseSingleRecord
 * batch. That batch's success moves on to the next record, and its error ends the whole batch with
 * an error.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.V3.Common.Commands.Base;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Commands.Batch
{
    public class EraseAllBatch : CommandBatch<int>
    {
        private readonly Queue<ICommand> _commandQueue;
        private readonly IList<IRecordEntryInfo> _entries;
        private readonly IList<FileEntry> _usableFileEntries;

        private int _index;

        public EraseAllBatch(Queue<ICommand> commandQueue, IList<IRecordEntryInfo> entries, IList<FileEntry> usableFileEntries)
        {
            _commandQueue = commandQueue;
            _entries = entries;
            _usableFileEntries = usableFileEntries;
        }


        public override void Start()
        {
            // Both this method and EraseSingleRecord.Start index their lists without a bounds
            // check. _entries must therefore be non-empty, and each record must gather at least
            // one matching file entry.
            var fileEntry = new FileEntry { FileName = _entries[_index].FileName };
            var possibilities = fileEntry.GetAllPossibleFileEntryNames();

            IList<FileEntry> entries = new List<FileEntry>();

            foreach (var entry in possibilities)
            {
                entries.AddRange(_usableFileEntries.Where(x => x.FileName.StartsWith(entry)));
            }

            var eraseSingleRecord = new EraseSingleRecord(_commandQueue, entries)
            {
                FinishedCallbackSuccess = OnDeleteSingleFile,
                FinishedCallbackError = OnDeleteSingleFileError
            };

            eraseSingleRecord.Start();
        }

        private void OnDeleteSingleFileError()
        {
            FinishWithError();
        }

        private void OnDeleteSingleFile()
        {
            if (_index < _entries.Count - 1)
            {
                _index++;
                // The success callback is raised with 0 after every erased record, not only the
                // last, so a subscriber gets one notification per record; the final one comes from
                // Finish.
                FinishWithSuccess(0);
                Start();
                return;
            }

            Finish();
        }

        private void Finish()
        {
            FinishWithSuccess(0);
        }
    }

}
