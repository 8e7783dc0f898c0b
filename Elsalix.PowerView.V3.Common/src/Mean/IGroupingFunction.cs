/*
 * Supplies a function that maps an IndexedTime to a DateTime group key for a given start weekday.
 */
using System;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public interface IGroupingFunction
    {
        Func<IndexedTime, DateTime> GetGroupingFunc(
            DayOfWeek startWeekDay);
    }
}
