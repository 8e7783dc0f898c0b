/*
 * Joins several single records into one new record. MergeRecords sorts the records by time and
 * checks that they can be merged. It then builds the result from deep copies of the first record's
 * properties, time axis, flags, channels and groups. Each later record is then folded in: its time
 * axis is appended, flags and channels go through the injected mergers, and events, alarms,
 * transients and inrushes are appended. Last, the sample count, start and stop times, creation
 * date and a localized description listing the source names are set. The source records' own data
 * is copied rather than modified, but the input list itself is reordered.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Elsalix.PowerView.V3.Common
{
    public class PQRecordMerge
    {
        private readonly IRecordsEqualityChecker _equalityChecker;
        private readonly IPQMerger<PQChannel> _channelMerger;
        private readonly IPQMerger<int[]> _flagsMerger;
        private readonly IComparer<PQDataSingleRecord> _compareByRecordTime;

        public PQRecordMerge(IRecordsEqualityChecker equalityChecker, IPQMerger<PQChannel> channelMerger, IPQMerger<int[]> flagsMerger, IComparer<PQDataSingleRecord> compareByRecordTime)
        {
            _equalityChecker = equalityChecker;
            _channelMerger = channelMerger;
            _flagsMerger = flagsMerger;
            _compareByRecordTime = compareByRecordTime;
        }

        /// <summary>
        /// Returns the total sample count across all records if the checker accepts them, otherwise
        /// 0; the checker in this document throws instead of returning false.
        /// </summary>
        public int GetMergedRecordsTotalSize(IList<PQDataSingleRecord> records)
        {
            var totalSize = 0;
            if (_equalityChecker.AreRecordsEqual(records))
            {
                totalSize += records.Sum(rec => rec.PQTimeAxis.ActualDateTime.Length);
            }

            return totalSize;
        }

        public PQDataSingleRecord MergeRecords(IList<PQDataSingleRecord> records)
        {
            // Introsort sorts the caller's list in place, so the caller sees the records in time
            // order afterwards.
            Introsort.Sort(records, _compareByRecordTime);

            if (_equalityChecker.AreRecordsEqual(records) == false)
            {
                // The checker decides first, so nothing is built for records that cannot be
                // merged.
                return null;
            }

            PQDataSingleRecord mergedRecord = new PQDataSingleRecord();

            PQRecord mergedInnerRecord = mergedRecord.PQRecord;
            // The properties are a shallow copy, yet their fields are overwritten below and the
            // advanced properties are copied, so the first record's own properties are not touched.
            PQRecordProperties mergedRecordProperties = records[0].PQRecordProperties.GetShallowCopy();
            mergedRecordProperties.AdvancedProperties = mergedRecordProperties.AdvancedProperties.GetUniqueDeepCopy();
            mergedRecord.PQRecordProperties = mergedRecordProperties;
            // A placeholder display name is set here; the properties' own Name is replaced at the
            // end.
            mergedRecord.Name = Localization.GetString("MergingInProgress");

            PQTimeAxis firstRecordTimeAxisDeepCopy = records[0].PQTimeAxis.GetUniqueDeepCopy();
            // This copy is the merged record's axis and grows as each later record's timestamps
            // are appended to it.
            mergedRecord.PQTimeAxis = firstRecordTimeAxisDeepCopy;

            if (records[0].PQRecord.Flags != null)
            {
                // The flags array is copied so that merging flags later cannot write into the
                // first record's array.
                mergedInnerRecord.Flags = new int[records[0].PQRecord.Flags.Length];
                Array.Copy(records[0].PQRecord.Flags, mergedInnerRecord.Flags, records[0].PQRecord.Flags.Length);
            }

            foreach (PQChannel channel in records[0].PQRecord.PQChannels)
            {
                mergedInnerRecord.PQChannels.Add(channel.GetUniqueDeepCopy());
            }

            foreach (PQEvent eventGroup in records[0].PQRecord.PQEventGroups)
            {
                mergedInnerRecord.PQEventGroups.Add(eventGroup.GetUniqueDeepCopy());
            }

            foreach (PQSignallingEvent signallingEventGroup in records[0].PQRecord.PQSignallingEventGroups)
            {
                mergedInnerRecord.PQSignallingEventGroups.Add(signallingEventGroup.GetUniqueDeepCopy());
            }

            foreach (PQRvc rvcGroup in records[0].PQRecord.PQRvcGroups)
            {
                mergedInnerRecord.PQRvcGroups.Add(rvcGroup.GetUniqueDeepCopy());
            }

            // The starting conditions are taken from the first record only and shared by
            // reference.
            mergedInnerRecord.PQSystemAlarms.StartingConditions = records[0].PQRecord.PQSystemAlarms.StartingConditions;
            foreach (PQSystemAlarm systemEvent in records[0].PQRecord.PQSystemAlarms.SystemEvents)
            {
                mergedInnerRecord.PQSystemAlarms.SystemEvents.Add(systemEvent.GetUniqueDeepCopy());
            }

            if (records[0].PQRecord.PQRecordEnergy != null)
            {
                // Energy data comes only from the first record as a shallow copy; later records'
                // energy is not merged.
                mergedInnerRecord.PQRecordEnergy = records[0].PQRecord.PQRecordEnergy.GetShallowCopy();
            }

            foreach (PQTransient transient in records[0].PQRecord.PQTransients)
            {
                mergedInnerRecord.PQTransients.Add(transient.GetUniqueDeepCopy());
            }

            foreach (PQInrush inrush in records[0].PQRecord.PQInrushList)
            {
                mergedInnerRecord.PQInrushList.Add(inrush.GetUniqueDeepCopy());
            }

            // The loop starts at index 1, since record 0 already seeded every part of the result.
            for (int iRecord = 1; iRecord < records.Count; iRecord++)
            {
                var currentTimeAxis = records[iRecord].PQTimeAxis.ActualDateTime;
                firstRecordTimeAxisDeepCopy.AppendRange(currentTimeAxis);

                mergedInnerRecord.Flags = _flagsMerger.Merge(mergedInnerRecord.Flags, records[iRecord].PQRecord.Flags);

                // Channels are paired by index, which depends on the checker having confirmed
                // equal channel counts and compatible channels at each index.
                for (int iChannel = 0; iChannel < records[iRecord].PQRecord.PQChannels.Count; iChannel++)
                {
                    PQChannel currentChannel = records[iRecord].PQRecord.PQChannels[iChannel];
                    PQChannel compareValuesChannel = mergedInnerRecord.PQChannels[iChannel];
                    // The return value is ignored; the merger changes the merged channel in place.
                    _channelMerger.Merge(compareValuesChannel, currentChannel);
                }

                foreach (PQEvent ipEventGroup in records[iRecord].PQRecord.PQEventGroups)
                {
                    // Event and RVC groups already present as deep copies are skipped; signalling
                    // events, transients and inrushes below are appended without such a check.
                    if (!mergedInnerRecord.PQEventGroups.Any(eventGroup => ipEventGroup.IsDeepCopyOf(eventGroup)))
                    {
                        mergedInnerRecord.PQEventGroups.Add(ipEventGroup.GetUniqueDeepCopy());
                    }
                }

                foreach (PQSignallingEvent signallingEventGroup in records[iRecord].PQRecord.PQSignallingEventGroups)
                {
                    mergedInnerRecord.PQSignallingEventGroups.Add(signallingEventGroup.GetUniqueDeepCopy());
                }

                foreach (PQRvc rvc in records[iRecord].PQRecord.PQRvcGroups)
                {
                    if (!mergedInnerRecord.PQRvcGroups.Any(eventGroup => rvc.IsDeepCopyOf(eventGroup)))
                    {
                        mergedInnerRecord.PQRvcGroups.Add(rvc.GetUniqueDeepCopy());
                    }
                }

                foreach (PQSystemAlarm systemEvent in records[iRecord].PQRecord.PQSystemAlarms.SystemEvents)
                {
                    PQSystemAlarm systemEventCopy = systemEvent.GetUniqueDeepCopy();
                    var lastSystemEvent = mergedInnerRecord.PQSystemAlarms.SystemEvents.LastOrDefault();
                    // Later records' system events are renumbered to follow the last Id: if the
                    // merged list ends with Id 4, the next copy gets 5, and an empty list starts
                    // at 0. The first record's events keep their own Ids.
                    if (lastSystemEvent == null)
                    {
                        systemEventCopy.Id = 0;
                    }
                    else
                    {
                        systemEventCopy.Id = lastSystemEvent.Id + 1;
                    }
                    mergedInnerRecord.PQSystemAlarms.SystemEvents.Add(systemEventCopy);
                }

                foreach (PQTransient transient in records[iRecord].PQRecord.PQTransients)
                {
                    mergedInnerRecord.PQTransients.Add(transient.GetUniqueDeepCopy());
                }

                foreach (PQInrush inrush in records[iRecord].PQRecord.PQInrushList)
                {
                    mergedInnerRecord.PQInrushList.Add(inrush.GetUniqueDeepCopy());
                }
            }

            // One timestamp is reused for DateCreated and the description so the two agree.
            DateTime dateCreatedProperty = DateTime.Now;

            mergedRecord.PQTimeAxis.NumberOfSamples = mergedRecord.PQTimeAxis.ActualDateTime.Length;

            mergedRecordProperties.NumberOfIntervals = mergedRecord.PQTimeAxis.NumberOfSamples;
            // The start is one interval before the first sample: a first sample at 10:10:00 with
            // an IntervalDuration of 600 s gives 10:00:00. An empty axis would throw here.
            mergedRecordProperties.ActualStartTime = mergedRecord.PQTimeAxis.ActualDateTime[0] - TimeSpan.FromSeconds(mergedRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
            mergedRecordProperties.ActualStopTime = mergedRecord.PQTimeAxis.ActualDateTime[mergedRecord.PQTimeAxis.ActualDateTime.Length - 1];
            mergedRecordProperties.DateCreated = dateCreatedProperty;

            string descriptionStringFormat = Localization.GetString("MergedRecordsDescription");
            StringBuilder recordNames = new StringBuilder();
            foreach (var rec in records)
            {
                recordNames.Append(rec.PQRecordProperties.Name);
                recordNames.Append("; ");
            }

            // Removes the final "; ", so the names "A" and "B" become "A; B"; the list is never
            // empty at this point, since records[0] was already read.
            recordNames.Length = recordNames.Length - 2;
            // The localized format receives the joined names, the current user name and the
            // creation time, and the result is made XML-safe before it is stored.
            var finalDescription = Utility.GetXmlSafeString(string.Format(descriptionStringFormat, recordNames, Environment.UserName, dateCreatedProperty));
            // This writes into the deep-copied advanced properties, so the first record's
            // collection is left unchanged.
            mergedRecordProperties.AdvancedProperties.Add("MergedRecord", finalDescription);
            mergedRecordProperties.Description = finalDescription;
            mergedRecordProperties.Name = "(" + Localization.GetString("Merged") + ")";

            return mergedRecord;
        }
    }
}
