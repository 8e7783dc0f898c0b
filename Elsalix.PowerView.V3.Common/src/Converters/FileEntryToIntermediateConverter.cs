/*
 * Maps instrument file entries to IntermediateData records. Name, size, entry number and virtual
 * name are copied across. The record type is split into a main type and a subtype, and start and
 * stop times and the interval go into Properties. Every record starts with the not-stopped stop
 * cause.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Structures;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.V3.Common.Converters
{
    public static class FileEntryToIntermediateConverter
    {
        private static IntermediateData Convert(FileEntry fileEntry)
        {
            IntermediateData converted = new IntermediateData
            {
                Name = fileEntry.FileName,
                FileSize = fileEntry.FileSize,
                EntryNumber = fileEntry.EntryNumber,
                VirtualName = fileEntry.VirtualFileName
            };

            converted.Properties.MainType = fileEntry.RecordType.GetMainType();
            converted.Properties.SubType = fileEntry.RecordType.GetSubType();
            converted.Properties.StopCause = RecordStopCause.RECORD_STOP_CAUSE_INSTR_NOT_STOPPED;

            // Start and Stop are nullable; when one is absent, the matching Properties time keeps
            // whatever value IntermediateData starts with.
            if (fileEntry.Start != null)
            {
                converted.Properties.ActualStartTime = fileEntry.Start.Value;
            }

            if (fileEntry.Stop != null)
            {
                converted.Properties.ActualStopTime = fileEntry.Stop.Value;
            }

            // The interval in seconds is stored as text under the "interval" key of
            // AdvancedProperties.
            converted.Properties.AdvancedProperties.Add("interval", fileEntry.IntervalSeconds.ToString());

            return converted;
        }

        public static IntermediateData[] Convert(IEnumerable<FileEntry> fileEntries)
        {
            // ToArray runs Convert for every entry at once and keeps the input order; an empty
            // input gives an empty array.
            return fileEntries.Select(Convert).ToArray();
        }
    }
}
