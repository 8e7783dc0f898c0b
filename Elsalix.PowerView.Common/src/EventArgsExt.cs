using System;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Event arguments carrying one value.
    /// </summary>
    public class EventArgsExt<T> : EventArgs
    {
        public EventArgsExt(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
