/*
 * Classifies a transition by its from and to event types into an extended id that says which event
 * starts or ends. Leaving no event starts the target event. Leaving a dip or a swell ends it,
 * except that dip to interrupt counts as an interrupt start. Leaving an interrupt ends it. Any
 * pair that is not listed yields NONE.
 */
using System;
using Elsalix.PowerView.V3.Common.Xml;
using EventsRecord = Elsalix.PowerView.V3.Common.Xml.EventsRecord;

namespace Elsalix.PowerView.V3.Common.Events
{
    public class ExtendedEventTypeIdExtractor
    {
        public ExtendedEventTypeId Extract(EventsRecord.Transition t)
        {
            // The TryParse result is ignored; on failure the out value is the zero value of
            // EventTypeId. Numeric strings such as "1" parse to the member with that value.
            Enum.TryParse(t.TRANSITION_FROM_EVENT_TYPE_ID, out EventTypeId from);
            Enum.TryParse(t.TRANSITION_TO_EVENT_TYPE_ID, out EventTypeId to);

            //NONE => ...
            if (from == 0 || from == EventTypeId.EVENT_TYPE_NONE)
                switch (to)
                {
                    case EventTypeId.EVENT_TYPE_DIP:
                        return ExtendedEventTypeId.DIP_START;

                    case EventTypeId.EVENT_TYPE_SWELL:
                        return ExtendedEventTypeId.SWELL_START;

                    case EventTypeId.EVENT_TYPE_INTERRUPT:
                        return ExtendedEventTypeId.INTERRUPT_START;
                }

            //DIP => ...
            if (from == EventTypeId.EVENT_TYPE_DIP)
                switch (to)
                {
                    case EventTypeId.EVENT_TYPE_NONE:
                        return ExtendedEventTypeId.DIP_END;

                    case EventTypeId.EVENT_TYPE_SWELL:
                        return ExtendedEventTypeId.DIP_END;

                    case EventTypeId.EVENT_TYPE_INTERRUPT:
                        // Dip to interrupt is classed as an interrupt start, not a dip end, so
                        // this transition gives no end for the open dip.
                        return ExtendedEventTypeId.INTERRUPT_START;

                    case EventTypeId.EVENT_TYPE_UNKNOWN:
                        return ExtendedEventTypeId.DIP_END;
                }

            //SWELL => ...
            if (from == EventTypeId.EVENT_TYPE_SWELL)
                switch (to)
                {
                    case EventTypeId.EVENT_TYPE_NONE:
                        return ExtendedEventTypeId.SWELL_END;

                    case EventTypeId.EVENT_TYPE_DIP:
                        return ExtendedEventTypeId.SWELL_END;

                    case EventTypeId.EVENT_TYPE_INTERRUPT:
                        return ExtendedEventTypeId.SWELL_END;

                    case EventTypeId.EVENT_TYPE_UNKNOWN:
                        return ExtendedEventTypeId.SWELL_END;
                }

            //INTERRUPT => ...
            if (from == EventTypeId.EVENT_TYPE_INTERRUPT)
                switch (to)
                {
                    case EventTypeId.EVENT_TYPE_NONE:
                        return ExtendedEventTypeId.INTERRUPT_END;

                    case EventTypeId.EVENT_TYPE_DIP:
                        return ExtendedEventTypeId.INTERRUPT_END;

                    case EventTypeId.EVENT_TYPE_SWELL:
                        return ExtendedEventTypeId.INTERRUPT_END;

                    case EventTypeId.EVENT_TYPE_UNKNOWN:
                        return ExtendedEventTypeId.INTERRUPT_END;
                }

            // Pairs that are not listed, such as none to none or none to unknown, fall through to
            // NONE.
            return ExtendedEventTypeId.NONE;
        }
    }
}
