/*
 * Filters candidate durations for a recording interval and profile, keeping the ascending order of
 * the source and stopping at the first duration whose estimated size is too large.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class RecordDurationCalculator : IRecordDurationCalculator
    {
        private readonly IDurationItems _durationItems;
        private readonly IStructureSize _structureSize;

        public RecordDurationCalculator(IDurationItems durationItems, IStructureSize structureSize)
        {
            _durationItems = durationItems;
            _structureSize = structureSize;
        }

        public IEnumerable<int> GetApplicableDurations(int interval, ProfileEnum profile)
        {
            var structureSize = _structureSize.GetStructureSize(profile);
            var durations = new List<int>();
            foreach (var duration in _durationItems.GetDurations())
            {
                // An interval of -1 turns off all filtering and returns every candidate.
                if (interval == -1)
                {
                    durations.Add(duration);
                    continue;
                }

                // A duration shorter than one interval cannot hold a full record, so it is skipped
                // rather than ending the loop.
                if (duration < interval)
                {
                    continue;
                }

                // Estimate = duration × structure size / (interval × 1048576). Example with
                // interval 1 and structure size 40448: 43200 gives about 1666 and is kept, while
                // 86400 gives about 3333, which is at least 2764.8, so the loop ends and longer
                // durations are never tried.
                if (((float)duration * structureSize) / (interval * 1024f * 1024f) >= 2764.8)
                {
                    break;
                }

                durations.Add(duration);
            }

            return durations;
        }
    }
}
