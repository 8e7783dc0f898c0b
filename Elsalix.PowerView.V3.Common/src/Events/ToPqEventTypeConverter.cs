/*
 * Maps instrument event type ids onto PQ event types. Dip, swell and interrupt map to their PQ
 * counterparts, while none and any other value, such as unknown, become Unknown.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Events
{
    public class ToPqEventTypeConverter
    {
        public EventType Convert(EventTypeId eventTypeId)
        {
            switch (eventTypeId)
            {
                case EventTypeId.EVENT_TYPE_NONE:
                    return EventType.Unknown;
                case EventTypeId.EVENT_TYPE_DIP:
                    return EventType.Dip;
                case EventTypeId.EVENT_TYPE_SWELL:
                    return EventType.Swell;
                case EventTypeId.EVENT_TYPE_INTERRUPT:
                    return EventType.Interruption;
            }
            return EventType.Unknown;
        }
    }
}
