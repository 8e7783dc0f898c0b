/*
 * Event type codes; values 2 and 3 equal the dip and swell values in AlarmStateIdEnum.
 */
namespace Elsalix.PowerView.V3.Common.Events
{
    public enum EventTypeId
    {
        EVENT_TYPE_UNKNOWN = 0,

        EVENT_TYPE_NONE = 1,
        EVENT_TYPE_DIP = 2,
        EVENT_TYPE_SWELL = 3,
        EVENT_TYPE_INTERRUPT = 4,
    }
}
