using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Events
{
    public class ToPqEventTypeConverter
    {
        /// <summary>
        /// Maps the recorder's event type onto the PQ event type; any value not listed, such as
        /// unknown, becomes EVENT_TYPE_UNKNOWN.
        /// </summary>
        public EventType Convert(EventTypeId eventTypeId)
        {
            switch (eventTypeId)
            {
                case EventTypeId.EVENT_TYPE_NONE:
                    return EventType.EVENT_TYPE_NONE;
                case EventTypeId.EVENT_TYPE_DIP:
                    return EventType.EVENT_TYPE_DIP;
                case EventTypeId.EVENT_TYPE_SWELL:
                    return EventType.EVENT_TYPE_SWELL;
                case EventTypeId.EVENT_TYPE_INTERRUPT:
                    return EventType.EVENT_TYPE_INTERRUPT;
            }
            return EventType.EVENT_TYPE_UNKNOWN;
        }
    }
}
