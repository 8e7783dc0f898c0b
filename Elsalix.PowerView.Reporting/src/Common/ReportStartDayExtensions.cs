/*
 * Translates the localized start-day enum into the StartDay enum used for grouping, mapping each
 * member to the one with the same name.
 */
using System;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.Common
{
    public static class ReportStartDayExtensions
    {
        public static StartDay GetStartDay(this LocalizedStartDay localizedStartDay)
        {
            switch (localizedStartDay)
            {
                case LocalizedStartDay.Immediately:
                    return StartDay.Immediately;
                case LocalizedStartDay.FirstWeekDay:
                    return StartDay.FirstWeekDay;
                case LocalizedStartDay.NextDay:
                    return StartDay.NextDay;
                case LocalizedStartDay.CustomRange:
                    return StartDay.CustomRange;
                default:
                    // An undefined value, such as an integer cast to the enum, throws
                    // ArgumentOutOfRangeException carrying that value. A new LocalizedStartDay
                    // member also lands here until it gets its own case.
                    throw new ArgumentOutOfRangeException(nameof(localizedStartDay), localizedStartDay, null);
            }
        }
    }
}
