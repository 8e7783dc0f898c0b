/*
 * Adds event groups to the first record of a PQData from the transitions in an events file. A path
 * with a .xml extension (any case) is read directly, and any other path is first converted to XML.
 * Transitions are split into groups, and each group is split into transition pairs. Each non-empty
 * group becomes an EventGroup whose sub-events come from EventFactory, using the phase wiring of
 * the record's actual settings. Missing start times are then patched from sibling events, and all
 * sub-events of the record are numbered from 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Base;
using Elsalix.PowerView.V3.Common.Converters;
using Elsalix.PowerView.V3.Common.Events;
using Elsalix.PowerView.V3.Common.Xml.Deserializers;
using Elsalix.PowerView.V3.Common.Xml.EventsRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    internal class EventProcessor : IProcessor
    {
        private readonly IBinaryToXmlConverter _binaryToXmlConverter;
        private readonly EventFactory _eventFactory;

        internal EventProcessor(
            IBinaryToXmlConverter binaryToXmlConverter)
        {
            _binaryToXmlConverter = binaryToXmlConverter;
            _eventFactory = new EventFactory();
        }

        public void Process(string binaryPath, PQData pqData)
        {
            // Requires a first record with its actual settings present; the wiring is read once
            // and used for every sub-event.
            PhaseWiring phaseWiring = pqData.PQDataRecords[0].PQRecordProperties.ActualSettingsUsed.PhaseWiring;
            string xmlPath;

            if (Path.GetExtension(binaryPath).Equals(".xml", StringComparison.InvariantCultureIgnoreCase))
            {
                xmlPath = binaryPath;
            }
            else
            {
                xmlPath = _binaryToXmlConverter.ConvertAndReturnPath(binaryPath);
            }

            var onlyDeserializer = new OnlyTransitionsEventsDeserializer(xmlPath);
            var proj = onlyDeserializer.Deserialize();

            // A missing TRANSITION list becomes empty, so no groups are added, but the existing
            // sub-events are still renumbered below.
            IEnumerable<Transition> transitions = proj.TRANSITION ?? Enumerable.Empty<Transition>();

            Log.DebugWriteLine(@"Transitions sum = " + transitions.Count());
            
            var loperator = new GlobalEventsIterator(transitions);

            foreach (var eventGroup in loperator)
            {
                var tmpEventContainer = new EventsIterator(eventGroup);

                if (tmpEventContainer.Any())
                {
                    // The group starts at the earliest pair by CompareByStartDate. Its time is
                    // that pair's start, or its end, or DateTime.MaxValue.
                    TransitionPair first = tmpEventContainer.OrderBy(x => x, new CompareByStartDate()).First();
                    var group = new PQEvent(EventType.EventGroup)
                    {
                        StartTime = GetStartOrEndOrMax(first)
                    };

                    pqData.PQDataRecords[0].PQRecord.PQEventGroups.Add(group);
                    foreach (var transitionPair in tmpEventContainer)
                    {
                        PQEvent pqEvent = _eventFactory.Create(transitionPair, phaseWiring);

                        group.AddSubEvent(pqEvent);
                    }

                    // Start times are patched only after every sub-event of the group is added,
                    // since the search looks among all siblings.
                    SetStartTime(group.SubEvents);
                }
            }

            IList<PQEvent> events = pqData.PQDataRecords[0].PQRecord.GetAllSubEvents();
            // Numbering covers every sub-event the record returns, including those from earlier
            // groups. For example, three events get numbers 1, 2 and 3.
            for (int i = 0; i < events.Count; i++)
            {
                events[i].Number = (ulong)(i + 1);
            }
        }

        /// <summary>
        /// Each sub-event whose start is DateTime.MaxValue is searched for a sibling and patched.
        /// For example, if the event ends at 10:05 and siblings on the same phase end at 10:00 and
        /// 10:03, its start becomes 10:03. If no sibling qualifies, the start stays MaxValue.
        /// </summary>
        private void SetStartTime(IEnumerable<PQEvent> subEvents)
        {
            for (int i = 0; i < subEvents.Count(); i++)
            {
                PQEvent current = subEvents.ElementAt(i);

                // Usually ended event has set its start time. Sometimes, records are interrupted, then start time is not set.
                if (current.StartTime == DateTime.MaxValue) 
                {
                    // Search last event with greater end time than the current one for the same phase no and phase type to avoid inconsequential corrections.
                    PQEvent last = subEvents.OrderByDescending(x => x.EndTime)
                        .FirstOrDefault(x => x.PhaseNo == current.PhaseNo && x.PhaseType == current.PhaseType && x.EndTime < current.EndTime);

                    if (last != null)
                    {
                        current.StartTime = last.EndTime;
                    }
                }
            }
        }

        /// <summary>
        /// Prefers the Start transition's timestamp and falls back to the End transition's
        /// timestamp.
        /// </summary>
        private DateTime GetStartOrEndOrMax(TransitionPair t)
        {
            if (t.Start != null)
            {
                return t.Start.GetTimeStamp();
            }
            else if(t.End != null)
            {
                return t.End.GetTimeStamp();
            }
            else
            {
                // Normally, should never happen, but in case of some bug, event with UndefinedDateTime as start date
                // shouldnt be taken into account PQDataRepair procedure.
                return DateTime.MaxValue; 
            }
        }
    }
}
