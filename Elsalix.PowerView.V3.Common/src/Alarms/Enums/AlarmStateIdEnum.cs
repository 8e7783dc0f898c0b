/*
 * Parsed STATE_ID values that open (2) and close (3) a TransitionPair.
 */
namespace Elsalix.PowerView.V3.Common.Alarms.Enums
{
    public enum AlarmStateIdEnum
    {
        ALARM_DIP = 2,
        ALARM_SWELL = 3
    }
}
