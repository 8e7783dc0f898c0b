/*
 * Two triggering modes: Single is 0, and Continuous follows as 1.
 */
namespace Elsalix.PowerView.RemoteConfiguration.Data.Recorders
{
    public enum TriggeringMode
    {
        Single = 0,
        Continuous
    }
}
