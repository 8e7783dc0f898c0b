/*
 * Pairs event transitions into start and end TransitionPairs. Transitions are sorted by timestamp,
 * grouped by phase and walked in order within each phase. Each start is held in a dictionary keyed
 * by its extended id until an end of the same base type arrives, and then both are yielded
 * together. An end with no held start is yielded alone, and starts still held when a phase group
 * finishes are yielded without an end. The dictionary is shared by the whole enumeration and is
 * cleared after each phase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.V3.Common.Xml;
using EventsRecord = Elsalix.PowerView.V3.Common.Xml.EventsRecord;
using static Elsalix.PowerView.V3.Common.Extensions.SystemExtensions;

namespace Elsalix.PowerView.V3.Common.Events
{
    public class EventsIterator : IEnumerable<TransitionPair>
    {
        private IEnumerable<EventsRecord.Transition> _transitions;

        /// <summary>
        /// Holds the open starts for the current phase, one per extended id; a second start with an
        /// id already present cannot be added.
        /// </summary>
        private Dictionary<ExtendedEventTypeId, EventsRecord.Transition> _tempList;

        public EventsIterator(IEnumerable<EventsRecord.Transition> transitions)
        {
            _transitions = transitions;
        }

        public IEnumerator<TransitionPair> GetEnumerator()
        {
            // Recreated on every enumeration, so each pass begins with no open starts.
            _tempList = new Dictionary<ExtendedEventTypeId, EventsRecord.Transition>();

            _transitions = _transitions.OrderBy(x => x.TIME_STAMP.ConvertTimeStructure());
            // GroupBy keeps the sorted order inside each group, so every phase is processed in
            // time order.
            IEnumerable<IGrouping<string, EventsRecord.Transition>> g = _transitions.GroupBy(x => x.PHASE_NUMBER);

            foreach (IGrouping<string, EventsRecord.Transition> group in g)
            {
                for (int i = 0; i < group.Count(); i++)
                {
                    EventsRecord.Transition thisItem = group.ElementAt(i);

                    ExtendedEventTypeId ExtE = thisItem.GetEETId();

                    //Start event - add to list
                    if (ExtE.HasFlag(ExtendedEventTypeId.IS_START))
                        try
                        {
                            // Dictionary.Add throws when the id is already open, which sends a
                            // repeated start into the catch below.
                            _tempList.Add(ExtE, thisItem);
                        }
                        catch
                        {
                            // Adding as end
                            ExtendedEventTypeId endEventId = ExtE + 16;
                            // The repeated start is stored under its id plus 16; if that key is
                            // also taken, the transition is not stored and is only logged.
                            if (!_tempList.ContainsKey(endEventId))
                            {
                                _tempList.Add(endEventId, thisItem);
                                Log.DebugWriteLine("Event error: Transition already contained. Adding as end.");
                            }
                            else
                            {
                                Log.DebugWriteLine("Event error: Unable to handle transition, key already contained");
                            }

                            // Writes every open entry to the debug log for diagnosis.
                            foreach (KeyValuePair<ExtendedEventTypeId, EventsRecord.Transition> keyValuePair in _tempList)
                            {
                                Log.DebugWriteLine($"key:{keyValuePair.Key}, {keyValuePair.Value}");
                            }
                        }

                    //Pair/Unpaired - remove from list and return result
                    if (ExtE.HasFlag(ExtendedEventTypeId.IS_END))
                    {
                        // FindStartFor removes the matched start, so each start is paired with at
                        // most one end.
                        EventsRecord.Transition s = FindStartFor(ExtE);
                        if (s == null)
                            yield return new TransitionPair(null, thisItem, ExtE);
                        else
                            yield return new TransitionPair(s, thisItem, ExtE);
                    }
                }

                //Empty list contents
                foreach (KeyValuePair<ExtendedEventTypeId, EventsRecord.Transition> t in _tempList)
                    yield return new TransitionPair(t.Value, null, t.Key);

                // Clearing stops unmatched starts of one phase from pairing with ends of the next
                // phase.
                _tempList.Clear();
            }
        }

        /// <summary>
        /// Finds an open start of the same base event type as the given end. It strips IS_END from
        /// the end id and IS_START from each held key, then compares what is left.
        /// </summary>
        private EventsRecord.Transition FindStartFor(ExtendedEventTypeId end)
        {
            int endEventTypeId = end - ExtendedEventTypeId.IS_END;
            KeyValuePair<ExtendedEventTypeId, EventsRecord.Transition> result = new KeyValuePair<ExtendedEventTypeId, EventsRecord.Transition>();
            KeyValuePair<ExtendedEventTypeId, EventsRecord.Transition> x = _tempList.FirstOrDefault(pair =>
                pair.Key.HasFlag(ExtendedEventTypeId.IS_START) && pair.Key - ExtendedEventTypeId.IS_START == endEventTypeId
            );

            // FirstOrDefault returns a default pair when nothing matches; equality with a default
            // pair detects that case and returns null.
            if (result.Equals(x))
                return null;

            _tempList.Remove(x.Key);

            return x.Value;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
