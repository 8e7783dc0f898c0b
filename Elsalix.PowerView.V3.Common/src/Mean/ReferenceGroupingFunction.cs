/*
 * Groups samples into buckets of 1, 2 or 7 days counted from a reference time. Each sample maps to
 * the reference date at midnight plus a whole number of intervals. The intervals are truncated to
 * whole days before the check, and any other length throws NotSupportedException. The dayOfWeek
 * argument is not used.
 */
using System;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public class ReferenceGroupingFunction : IGroupingFunction
    {
        private readonly DateTime _referenceTime;
        private readonly TimeSpan _groupingInterval;

        public ReferenceGroupingFunction(DateTime referenceTime, TimeSpan groupingInterval)
        {
            // The reference is trimmed to a whole second, matching the whole-second rounding
            // applied to each sample.
            _referenceTime = referenceTime.Trim(TimeSpan.TicksPerSecond);
            _groupingInterval = groupingInterval;
        }

        public Func<IndexedTime, DateTime> GetGroupingFunc(DayOfWeek dayOfWeek)
        {
            if ((int)_groupingInterval.TotalDays == 1 ||
                (int)_groupingInterval.TotalDays == 2 ||
                (int)_groupingInterval.TotalDays == 7) 
                return AvgToDayCombinations;
            throw new NotSupportedException();
        }

        private DateTime AvgToDayCombinations(IndexedTime indexedTime)
        {
            var referenceTime = _referenceTime;
            // Samples are stamped at the end of their interval, so one stamped on a batch boundary
            // closes the earlier batch (GroupingFunction moves its stamps back the same way).
            var dateTimeDifference = indexedTime.Time.Round(TimeSpan.TicksPerSecond) - referenceTime - GroupingFunction.EndStampOffset;
            // Days is the whole-day part, truncated toward zero, so samples up to a day before the
            // reference also land in batch 0. For a 2-day interval, a difference of 3 days 5 hours
            // gives 3 / 2 = 1.5, batch 1, key = reference date + 2 days.
            var batchIndex = (int)(dateTimeDifference.Days / _groupingInterval.TotalDays);
            // The key uses the reference's date at midnight, not the reference time of day.
            return new DateTime(referenceTime.Year, referenceTime.Month, referenceTime.Day).
                AddDays(batchIndex * _groupingInterval.TotalDays);
        }
    }
}
