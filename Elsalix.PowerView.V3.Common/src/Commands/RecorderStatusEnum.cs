/*
 * Recorder states numbered 0 to 3, with -1 reserved for an unknown state.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    public enum RecorderStatusEnum
    {
        UNKNOWN = -1,

        STOPPED = 0,
        WAITING_FOR_TRIGGER = 1,
        RECORDING = 2,
        SAVING = 3
    }
}
