/*
 * Recorder states; Stopped is zero, so it is the enum's default.
 */
namespace Elsalix.PowerView.RemoteConfiguration.Data
{
    public enum RecorderStatus
    {
        Stopped = 0,
        Waiting,
        Running,
    }
}
