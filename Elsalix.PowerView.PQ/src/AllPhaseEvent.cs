/*
 * Keeps the latest event span for each of the three phases, held in slots 1 to 3 with slot 0 left
 * unused, and answers whether all three phases currently show the same event type. SetCurrentEvent
 * stores the new event's span under its phase number and then drops every span that ended before
 * that event started. IsEventActiveOnAllPhases and ShortestEventDuration then read whatever spans
 * remain.
 */
using System;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// This class is used to determine if an AND'ed events are active for all phases.
    /// </summary>
    class AllPhaseEvent
    {
        private readonly EventSpan[] eventSpanList = new EventSpan[4];

        public AllPhaseEvent()
        {
            for (int i = 1; i < 3; i++)
            {
                eventSpanList[i] = null;
            }
        }

        public void SetCurrentEvent(PQEvent e)
        {
            // PhaseNo is used directly as the array index, so it must be 1, 2 or 3 for the other
            // methods to see it.
            eventSpanList[e.PhaseNo] = new EventSpan(e);

            //Clean up: An event was surely reported for all phases, otherwise stop
            //watching the time beyond the limit.
            for (int i = 1; i <= 3; i++)
            {
                if (eventSpanList[i] != null)
                {
                    // For example, if L1 ended at 10:00:05 and a new L2 event starts at 10:00:06,
                    // the L1 slot is cleared, so all-phase checks fail until L1 reports again.
                    if (eventSpanList[i].EndTime < e.StartTime)
                    {
                        eventSpanList[i] = null;
                    }
                }
            }
        }

        public bool IsEventActiveOnAllPhases(EventType eventType)
        {
            for (int i = 1; i <= 3; i++)
            {
                // A single empty slot or mismatched type gives false, so the result is true only
                // when all three phases hold spans of this type.
                if (eventSpanList[i] == null || eventSpanList[i].EventType != eventType)
                {
                    return false;
                }
            }

            return true;
        }

        public TimeSpan ShortestEventDuration
        {
            get
            {
                TimeSpan shortest = TimeSpan.MaxValue;

                for (int i = 1; i <= 3; i++)
                {
                    if (eventSpanList[i] != null)
                    {
                        DateTime endTime = eventSpanList[i].EndTime;
                        // An end time that is unset or equal to the Unix minimum marks an event
                        // still running, so its duration is measured up to DateTime.MaxValue.
                        if (endTime == DateTime.MinValue || endTime == Common.UnixTime.MinUnixDateTime)
                        {
                            endTime = DateTime.MaxValue;
                        }
                        TimeSpan difference = endTime.Subtract(eventSpanList[i].StartTime);

                        if (shortest > difference)
                        {
                            shortest = difference;
                        }
                    }
                }

                // With no spans stored, TimeSpan.MaxValue is returned.
                return shortest;
            }
        }
    }
}
