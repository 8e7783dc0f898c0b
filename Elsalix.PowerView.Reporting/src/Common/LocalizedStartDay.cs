/*
 * Lists the start options Immediately, FirstWeekDay, NextDay and CustomRange. It uses
 * ExcludeCustomRangeConverter rather than the general enum converter used by the other enums here.
 */
using System.ComponentModel;
using Elsalix.PowerView.Reporting.Resources;

namespace Elsalix.PowerView.Reporting.Common
{
    [TypeConverter(typeof(ExcludeCustomRangeConverter))]
    public enum LocalizedStartDay
    {
        [EnumDescription("Immediately")] Immediately,
        [EnumDescription("FirstWeekDay")] FirstWeekDay,
        [EnumDescription("NextDay")] NextDay,
        [EnumDescription("CustomRange")] CustomRange
    }
}
