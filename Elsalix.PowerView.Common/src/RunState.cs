namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// The state of an AsyncProcessor's main loop.
    /// </summary>
    public enum RunState
    {
        Stopped,
        Running,
        Standby
    }
}
