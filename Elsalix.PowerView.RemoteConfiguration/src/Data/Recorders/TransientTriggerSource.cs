/*
 * Enumerates two transient trigger sources, Manual (0) and dV (1).
 */
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;

namespace Elsalix.PowerView.RemoteConfiguration.Data.Recorders
{
    public enum TransientTriggerSource
    {
        Manual,
        dV
    }
}
