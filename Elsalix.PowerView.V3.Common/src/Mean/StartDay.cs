/*
 * StartDay mode passed to IGroupedBatchIndexProviderFactory; its values are implicit, 0 to 3.
 */
namespace Elsalix.PowerView.V3.Common.Mean
{
    public enum StartDay
    {
        Immediately,
        FirstWeekDay,
        NextDay,
        CustomRange
    }
}
