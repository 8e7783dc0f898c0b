/*
 * Adds the sizes of a general record's harmonics and interharmonics files to that record's own
 * entry, so the visible list shows one combined size per record. Repair walks the visible entries
 * and picks those whose names satisfy the general-record spec. For each one it gathers the related
 * entries from the usable list, and the two helpers each add the size of the first matching file.
 * Entries are changed in place and the same list is returned, so running Repair twice adds the
 * sizes twice.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.Specification.InstrumentFileEntryParser;
using Elsalix.PowerView.V3.Common.Structures;

namespace Elsalix.PowerView.V3.Common.Base
{
    internal class FileEntrySizeRepair : IFileEntryRepair
    {
        private readonly IList<FileEntry> _usableFileEntries;
        private readonly IList<FileEntry> _visibleFileEntries;

        public FileEntrySizeRepair(ICollection<FileEntry> usableFileEntries, IList<FileEntry> visibleFileEntries)
        {
            // The cast needs the passed collection to also implement IList, or construction throws
            // InvalidCastException.
            _usableFileEntries = (IList<FileEntry>)usableFileEntries;
            _visibleFileEntries = visibleFileEntries;
        }

        public IList<FileEntry> Repair()
        {
            foreach (var entry in _visibleFileEntries)
            {
                if (new GeneralRecordFileNameSpecification().IsSatisfiedBy(entry.FileName))
                {
                    var appEntries = entry.GetAllPossibleFileEntries(_usableFileEntries).ToList();

                    // Example: a record of 100 bytes with a 40-byte harmonics file and a 20-byte
                    // interharmonics file ends at 160; a missing companion file adds nothing.
                    RepairHarmonicFileSize(entry, appEntries);
                    RepairInterHarmonicFileSize(entry, appEntries);       
                }
            }
            return _visibleFileEntries;
        }

        private static void RepairInterHarmonicFileSize(FileEntry entry, IEnumerable<FileEntry> appEntries)
        {
            var iHarmonicName = entry.GetInterharmonicsFileEntryName();
            // Only the first entry whose name begins with the derived name counts, taken in the
            // order the related entries were returned.
            var ihFile = appEntries.FirstOrDefault(x => x.FileName.StartsWith(iHarmonicName));
            if (ihFile != null)
            {
                entry.FileSize += ihFile.FileSize;
            }
        }

        private static void RepairHarmonicFileSize(FileEntry entry, IEnumerable<FileEntry> appEntries)
        {
            var harmonicName = entry.GetHarmonicsFileEntryName();
            var hFile = appEntries.FirstOrDefault(x => x.FileName.StartsWith(harmonicName));
            if (hFile != null)
            {
                entry.FileSize += hFile.FileSize;
            }
        }
    }
}
