namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Event handler whose arguments carry a typed payload T.
    /// </summary>
    public delegate void EventHandlerExt<T>(object sender, EventArgsExt<T> args);

    /// <summary>
    /// The same with a typed sender.
    /// </summary>
    public delegate void EventHandlerExt<TSender, T>(TSender sender, EventArgsExt<T> args);
}
