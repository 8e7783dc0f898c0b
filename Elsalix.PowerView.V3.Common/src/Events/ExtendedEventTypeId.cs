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
        IS_END = 0x0020,
        // IS_START or IS_END plus the EventTypeId number, as TransitionPair reads them back.
        DIP_START = IS_START | EventTypeId.EVENT_TYPE_DIP,
        SWELL_START = IS_START | EventTypeId.EVENT_TYPE_SWELL,
        INTERRUPT_START = IS_START | EventTypeId.EVENT_TYPE_INTERRUPT,
        DIP_END = IS_END | EventTypeId.EVENT_TYPE_DIP,
        SWELL_END = IS_END | EventTypeId.EVENT_TYPE_SWELL,
        INTERRUPT_END = IS_END | EventTypeId.EVENT_TYPE_INTERRUPT
    }
}
