/*
 * Finds the part of a timestamp list to keep, searching from each end: the first entry at minute 5
 * or 35, and the last entry at minute 0 or 30.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.Trimming
{
    public class Evmeno5MinIndexProvider : IValidIndexProvider
    {
        private bool IsValidFirstInterval(DateTime time)
        {
            // first :05 and :35
            return time.Minute == 5 || time.Minute == 35;
        }

        private bool IsValidLastInterval(DateTime time)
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
            // -1 means no entry fits, which includes an empty list. The two ends are found
            // independently, so the first index may lie after the last.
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
