/*
 * Clips PQ events to a time window. Each event overlapping the bounds is deep-copied and trimmed
 * to the overlap. Its sub-events are clipped recursively to that trimmed period, and the copy is
 * passed through the injected converter before it is yielded. Events with no overlap, or only a
 * zero-length overlap, are dropped. A null list or reversed bounds yields nothing; reversed bounds
 * also logs a message.
 */
using System.Collections.Generic;
using System.Linq;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Common
{
    public class PQEventSplitter : IPQEventSplitter
    {
        readonly IEventConverter _eventsConverter;

        public PQEventSplitter(IEventConverter eventsConverter)
        {
            _eventsConverter = eventsConverter;
        }

        /// <summary>
        /// This is an iterator, so nothing runs, including the log write, until the result is
        /// enumerated.
        /// </summary>
        public IEnumerable<PQEvent> GetEvents(IEnumerable<PQEvent> events, TimeRange bounds)
        {
            // Null input ends the sequence silently, without logging.
            if (events == null)
            {
            }
            else if (bounds.Start > bounds.End)
            {
                Log.WriteLine(this, "Start time has bigger value than end Time");
            }
            else
            {
                foreach (var evt in events)
                {
                    var period = new TimeRange(evt.StartTime, evt.EndTime);
                    var intersection = period.GetIntersection(bounds);
                    // A zero-length overlap is skipped like a miss; for example, an event ending
                    // exactly at bounds.Start.
                    if (intersection == null || intersection.Duration.Ticks <= 0)
                    {
                        continue;
                    }

                    var intersectedEvent = evt.GetUniqueDeepCopy();
                    // The copy's sub-events are cleared so that only the clipped sub-events added
                    // below remain on it.
                    intersectedEvent.SubEvents.Clear();
                    intersectedEvent.EndTime = intersection.End;
                    intersectedEvent.StartTime = intersection.Start;

                    if (evt.SubEvents.Count > 0)
                    {
                        // Sub-events are clipped against the parent's clipped period. ToList
                        // forces the whole recursion to finish before any sub-event is added.
                        foreach (var subEvent in GetEvents(evt.SubEvents, new TimeRange(intersection.Start, intersection.End)).ToList())
                        {
                            intersectedEvent.AddSubEvent(subEvent);
                        }
                    }

                    // Conversion happens after the sub-events are attached, so the converter
                    // receives the complete clipped event.
                    yield return _eventsConverter.GetConvertedEvent(intersectedEvent);
                }
            }
        }
    }
}
