using System;

namespace Elsalix.PowerView.V3.Common.Events
{
    /// <summary>
    /// Flags, so a single event can be marked as both start and end.
    /// </summary>
    [Flags]
    public enum ExtendedEventTypeId
    {
        NONE = 0x0000,
        IS_START = 0x0010,
        IS_END = 0x0020
    }
}
