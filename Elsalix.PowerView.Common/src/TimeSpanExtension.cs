/*
 * Converts a TimeSpan to microseconds by dividing its 100-nanosecond ticks by ten, so 15 ticks
 * give 1.5.
 */
using System;

namespace Elsalix.PowerView.Common
{
    public static class TimeSpanExtension
    {
        public static double TotalMicroSeconds(this TimeSpan timeSpan)
        {
            if (timeSpan == TimeSpan.Zero)
                return 0;

            return timeSpan.Ticks / 10.0;
        }
    }
}
