/*
 * Maps a StartDay choice to a grouping function. Immediately builds a ReferenceGroupingFunction
 * anchored at referenceTime. FirstWeekDay and NextDay share a GroupingFunction built from the span
 * alone, so referenceTime is ignored for them.
 */
using System;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.Common
{
    public class GroupingFunctionProvider : IGroupingFunctionProvider
    {
        public IGroupingFunction GetGroupingFunction(StartDay startDay, DateTime referenceTime, TimeSpan span)
        {
            switch (startDay)
            {
                case StartDay.Immediately:
                    return new ReferenceGroupingFunction(referenceTime, span);
                case StartDay.FirstWeekDay:
                case StartDay.NextDay:
                    return new GroupingFunction(span);

                // CustomRange, like any value outside the enum, throws NotImplementedException
                // rather than returning a function.
                case StartDay.CustomRange:
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
