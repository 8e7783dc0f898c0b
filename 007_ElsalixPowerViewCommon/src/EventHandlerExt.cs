namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Event handler whose arguments carry a typed payload T.
    /// </summary>
    public delegate void EventHandlerExt<T>(object sender, EventArgsExt<T> args);
}
