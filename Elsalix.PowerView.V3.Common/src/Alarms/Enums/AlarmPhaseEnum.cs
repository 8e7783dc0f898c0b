/*
 * Phase codes for alarms: -1 means unknown, and the named phases run without gaps from 0 to 8.
 */
namespace Elsalix.PowerView.V3.Common.Alarms.Enums
{
    /// <summary>
    /// Phase of the alarm.
    /// </summary>
    public enum AlarmPhaseEnum
    {
        ALARM_PHASE_UNKNOWN = -1,
        ALARM_PHASE_L1 = 0,
        ALARM_PHASE_L2 = 1,
        ALARM_PHASE_L3 = 2,
        ALARM_PHASE_LN = 3,
        ALARM_PHASE_L12 = 4,
        ALARM_PHASE_L23 = 5,
        ALARM_PHASE_L31 = 6,
        ALARM_PHASE_ALL = 7,
        ALARM_PHASE_TOT = 8,
    }
}
