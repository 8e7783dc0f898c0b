/*
 * Produces the positions of vertical markers for a sorted time axis. Spans longer than one day get
 * midnights, and spans longer than three hours get whole hours. Shorter spans get none.
 */
using System;
using System.Linq;

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    public class DateTimeRangeExpander : IDateTimeRangeExpander
    {
        public DateTime[] ExpandDateRange(DateTime[] sortedDates)
        {
            // The input must be sorted and non-empty, because only its first and last entries
            // decide the span.
            TimeSpan timeSpan = sortedDates.Last() - sortedDates.First();
            if (timeSpan.TotalDays > 1)
                    return ExpandToDailyIntervals(sortedDates);
            if (timeSpan.TotalHours > 3 && timeSpan.TotalDays <= 1)
                return GenerateHoursArray(sortedDates);
            return Array.Empty<DateTime>();
        }

        private static DateTime[] ExpandToDailyIntervals(DateTime[] sortedDates)
        {
            DateTime minRange = sortedDates[0];
            DateTime maxRange = sortedDates.Last();
            // The first marker is the midnight after the first sample, and the last is the
            // midnight of the last sample's day. For example, day 1 10:15 to day 3 14:00 gives day
            // 2 and day 3, which is two lines.
            minRange = minRange.Date.AddDays(1);
            maxRange = maxRange.Date;

            var numberOfLines = (int)(maxRange - minRange).TotalDays + 1;
            var result = new DateTime[numberOfLines];

            for (var i = 0; i < numberOfLines; ++i)
                result[i] = minRange.AddDays(i).Date;

            return result;
        }

        private static DateTime[] GenerateHoursArray(DateTime[] sortedDates)
        {
            DateTime minRange = sortedDates[0];
            DateTime maxRange = sortedDates.Last();

            // Starts at the hour after the first sample. For example, 10:15 to 14:40 gives the
            // hours 11, 12, 13 and 14, which is four values.
            minRange = minRange.Date.AddHours(minRange.Hour + 1);

            if (minRange.Minute > 0 || minRange.Second > 0 || minRange.Millisecond > 0)
                minRange = minRange.AddHours(1);

            maxRange = maxRange.Date.AddHours(maxRange.Hour);

            if (maxRange.Minute > 0 || maxRange.Second > 0 || maxRange.Millisecond > 0)
                maxRange = maxRange.AddHours(1);

            var numberOfHours = (int)(maxRange - minRange).TotalHours + 1;
            var result = new DateTime[numberOfHours];

            for (var i = 0; i < numberOfHours; ++i)
                result[i] = minRange.AddHours(i);

            return result;
        }
    }
}
