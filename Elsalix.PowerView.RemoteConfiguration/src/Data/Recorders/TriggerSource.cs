/*
 * Flag set of trigger sources; Manual is zero, so Events|Alarms equals 3.
 */
using System;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Recorders
{
    [Flags]
    public enum TriggerSource
    {
        Manual = 0,
        Events = 1,
        Alarms = 2
    }
}
