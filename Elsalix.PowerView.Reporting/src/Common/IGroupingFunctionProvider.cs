/*
 * Declares obtaining a grouping function from a start day, a reference time and a time span.
 */
using System;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.Common
{
    public interface IGroupingFunctionProvider
    {
        IGroupingFunction GetGroupingFunction(StartDay startDay, DateTime referenceTime, TimeSpan span);
    }
}
