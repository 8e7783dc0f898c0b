/*
 * Holds a start and an end transition of the same event, either of which may be null, plus the
 * extended id used to pair them. It derives the base event type from that id, the recorded value
 * from the end transition's data, and the phase number from whichever transition is present. The
 * constructor rejects a start that lacks IS_START or an end that lacks IS_END.
 */
using System;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;
using EventsRecord = Elsalix.PowerView.V3.Common.Xml.EventsRecord;

namespace Elsalix.PowerView.V3.Common.Events
{
    public class TransitionPair
    {
        /// <summary>
        /// This may differ from either transition's own id; GetEventTypeId reads only this field.
        /// </summary>
        private readonly ExtendedEventTypeId _id;
        public EventsRecord.Transition Start { get; }
        public EventsRecord.Transition End { get; }

        public TransitionPair(EventsRecord.Transition start, EventsRecord.Transition end, ExtendedEventTypeId id)
        {
            // Each side is checked on its own, so a pair with both sides null still passes
            // construction.
            if (start != null 
                && !start.GetEETId().HasFlag(ExtendedEventTypeId.IS_START))
            {
                throw new ArgumentException("invalid extended enum");
            }
            if (end != null
                && !end.GetEETId().HasFlag(ExtendedEventTypeId.IS_END))
            {
                throw new ArgumentException("invalid extended enum");
            }
            Start = start;
            End = end;
            _id = id;
        }

        public EventTypeId GetEventTypeId()
        {
            // An id carrying neither flag gives EVENT_TYPE_UNKNOWN.
            EventTypeId result = EventTypeId.EVENT_TYPE_UNKNOWN;
            // IS_START is tested first, so an id carrying both flags is read as a start; e.g.
            // IS_START plus the dip value gives EVENT_TYPE_DIP.
            if (_id.HasFlag(ExtendedEventTypeId.IS_START))
            {
                result = (EventTypeId)((int)_id - (int)ExtendedEventTypeId.IS_START);
            }
            else if (_id.HasFlag(ExtendedEventTypeId.IS_END))
            {
                result = (EventTypeId)((int)_id - (int)ExtendedEventTypeId.IS_END);
            }

            return result;
        }

        public double GetValue()
        {
            EventTypeId eventTypeId = GetEventTypeId();
            // NaN is returned when there is no end transition or when the type is not dip, swell
            // or interrupt.
            double result = double.NaN;
            if (End != null)
            {
                //<EVENT_SET ID = "0" NUMBER = "HAD" >
                //  < TRANSITION TIME_STAMP = "2009;1;15;45;53;622;617;1;0;0;0;0;0;0;705" PHASE_NUMBER = "0" TRANSITION_FROM_EVENT_TYPE_ID = "1" TRANSITION_TO_EVENT_TYPE_ID = "0" IS_TRANSITION_TO_GLOBAL_EVENT = "1" "
                //    IS_TRANSITION_FROM_GLOBAL_EVENT = "0" IS_TRANSITION_TO_GLOBAL_SIGNALING_EVENT = "0" IS_TRANSITION_FROM_GLOBAL_SIGNALING_EVENT = "0" IS_TRANSITION_TO_GLOBAL_INTERRUPT_EVENT = "0" IS_TRANSITION_FROM_GLOBAL_INTERRUPT_EVENT = "1"
                //    IS_TRANSITION_TO_GLOBAL_UNITED_EVENT = "0" IS_TRANSITION_FROM_GLOBAL_UNITED_EVENT = "0" IS_TRANSITION_TO_REMOTE_EVENT = "0" IS_TRANSITION_FROM_REMOTE_EVENT = "0">
                //    <DATA>
                //      <RMS MIN_VALUE = "87.8549" DELTA_TIME_VALUE = "0.348" />
                //      <DIP MIN_VALUE = "87.8549" />
                //      <SWELL MAX_VALUE = "0.0000" />
                //      <INTERRUPT MIN_VALUE = "0.0000" />
                //    </DATA>
                //  </TRANSITION>

                if (eventTypeId == EventTypeId.EVENT_TYPE_DIP)
                {
                    // Read from the end transition's DATA block; in the sample above, DIP
                    // MIN_VALUE 87.8549 gives 87.8549 for a dip.
                    End.DATA.DIP.MIN_VALUE.TryParseDouble(out result);
                }
                else if (eventTypeId == EventTypeId.EVENT_TYPE_SWELL)
                {
                    // Swells report the maximum value, while dips and interrupts report the
                    // minimum.
                    End.DATA.SWELL.MAX_VALUE.TryParseDouble(out result);
                }
                else if (eventTypeId == EventTypeId.EVENT_TYPE_INTERRUPT)
                {
                    End.DATA.INTERRUPT.MIN_VALUE.TryParseDouble(out result);
                }
            }

            return result;
        }

        public int GetPhaseNumber()
        {
            // The start's phase takes precedence, and End is read only when Start is null.
            return Start?.GetPhaseNumber() ?? End.GetPhaseNumber();
        }
    }
}
