/*
 * Ends the kept span the same way as the five-minute provider. The start, however, is the first
 * timestamp at or after a cutoff derived from the given start time and interval.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.Trimming
{
    public class EvmenoExportIndexProvider : IValidIndexProvider
    {
        private readonly DateTime _firstTime;

        public EvmenoExportIndexProvider(DateTime firstTime, TimeSpan timeSpan)
        {
            // Only the minutes component of the span counts, in whole fives less one. A 15-minute
            // span moves the cutoff 10 minutes later, and a 5-minute span leaves it unchanged.
            _firstTime = firstTime .AddMinutes((timeSpan.Minutes / 5 - 1) * 5);
        }

        private bool IsValidFirstInterval(DateTime time)
        {
            return time >= _firstTime;
        }

        private static bool IsValidLastInterval(DateTime time)
        {
            // ends :00 and :30
            return time.Minute == 0 || time.Minute == 30;
        }

        public int GetFirstValidIndex(IList<DateTime> rec)
        {
            for (int i = 0; i < rec.Count; i++)
            {
                if (IsValidFirstInterval(rec[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        public int GetLastValidIndex(IList<DateTime> rec)
        {
            for (int i = rec.Count - 1; i >= 0; i--)
            {
                if (IsValidLastInterval(rec[i]))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
