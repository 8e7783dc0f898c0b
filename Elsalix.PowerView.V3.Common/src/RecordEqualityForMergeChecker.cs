/*
 * Checks that records can be merged by sorting them by first timestamp and comparing each one with
 * the one just before it. Each pair must have mergeable properties, the same channel count,
 * mergeable channels at each index and no time overlap. Any failure throws its own exception, so
 * the method either returns true or throws.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common
{
    public class RecordEqualityForMergeChecker : IRecordsEqualityChecker
    {
        public bool AreRecordsEqual(IList<PQDataSingleRecord> ipRecords)
        {
            // OrderBy gives a sorted view without reordering the caller's list; a record with an
            // empty time axis throws here, and an empty list throws at First.
            var orderedList = ipRecords.OrderBy(x => x.PQTimeAxis.ActualDateTime[0]);
            PQDataSingleRecord firstRecord = orderedList.First();

            foreach (var secondRecord in orderedList.Skip(1))
            {
                if (firstRecord.PQRecordProperties.CanBeMergedWith(secondRecord.PQRecordProperties) == false)
                {
                    throw new PQMergeMeasurementSettingsNotEqualException();
                }

                PQRecord firstInnerRecord = firstRecord.PQRecord;
                PQRecord secondInnerRecord = secondRecord.PQRecord;
                if (firstInnerRecord.PQChannels.Count != secondInnerRecord.PQChannels.Count)
                {
                    throw new PQMergeChannelsNotEqualException();
                }

                for (int channelIndex = 0; channelIndex < firstInnerRecord.PQChannels.Count; channelIndex++)
                {
                    if (firstInnerRecord.PQChannels[channelIndex].CanBeMergedWith(secondInnerRecord.PQChannels[channelIndex]) == false)
                    {
                        throw new PQMergeChannelsNotEqualException();
                    }
                }

                // The next record must start strictly after the previous one's last sample: if one
                // ends at 10:00:00 and the next starts at 10:00:00, that counts as an overlap.
                if (secondRecord.PQTimeAxis.ActualDateTime[0] <= firstRecord.PQTimeAxis.ActualDateTime[firstRecord.PQTimeAxis.ActualDateTime.Length - 1])
                {
                    throw new PQMergeRecordsOverlapException();
                }

                // Moving the reference forward means each record is compared only with its direct
                // predecessor in time.
                firstRecord = secondRecord;
            }

            return true;
        }
    }
}
