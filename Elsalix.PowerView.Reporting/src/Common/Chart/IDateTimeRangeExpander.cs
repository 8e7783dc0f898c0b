/*
 * Declares expanding a date array; the input must already be sorted.
 */
using System;

namespace Elsalix.PowerView.Reporting.Common.Chart
{
    public interface IDateTimeRangeExpander
    {
        DateTime[] ExpandDateRange(DateTime[] sortedDates);
    }
}
