/*
 * Pairs each timestamp with its position in the input sequence and keeps only the pairs that fall
 * inside one fixed time range.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Mean;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Reporting.Common
{
    public class TimeArrayIndexer
    {
        private readonly Range<DateTime> _timeRange;

        public TimeArrayIndexer(Range<DateTime> timeRange)
        {
            _timeRange = timeRange;
        }

        public IEnumerable<IndexedTime> GetApplicableIndexes(IEnumerable<DateTime> actualDateTime)
        {
            // Indexes are assigned before filtering, so they remain positions in the full input,
            // and both bounds are inclusive; for example, the range 10:00–11:00 over 9:00, 10:00
            // and 11:30 yields only (10:00, 1).
            return actualDateTime.Select((time, index) => new IndexedTime(time, index)).Where(x => x.Time >= _timeRange.From && x.Time <= _timeRange.To);
        }

    }
}
