/*
 * Turns a record's sub-events into EN 50160 events. The sub-events are sorted with
 * SingleEventStartTimeComparer. If the single-events option is set, they are returned as they are;
 * otherwise they are grouped into multiphase events by the record's phase count, and each
 * interruption group is marked long or short.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.PQ
{
    public class InterruptionToSpecific50160InterruptionConverter
    {
        private readonly PQDataSingleRecord _record;
        private readonly IPQCriteriaProvider _criteriaProvider;

        public InterruptionToSpecific50160InterruptionConverter(PQDataSingleRecord record, IPQCriteriaProvider criteriaProvider)
        {
            _record = record;
            _criteriaProvider = criteriaProvider;
        }

        public IEnumerable<PQEvent> Adapt()
        {
            List<PQEvent> subEvents = GetAllSubEvents();
            subEvents.Sort(new SingleEventStartTimeComparer());

            if (Settings.Current.EN50160EventCalculationMode.HasFlag(EN50160EventOptions.SingleEvents))
            {
                return subEvents;
            }

            List<PQEvent> multiphaseEvents = PQEvent.GroupAsMultiphaseEvents(subEvents, _record.GetPhaseCount());
            
            foreach(PQEvent mpe in multiphaseEvents)
            {
                if (mpe.Type.HasFlag(EventType.Interruption))
                {
                    // The shortest sub-event decides: with a 180 s threshold, sub-events of 200 s
                    // and 190 s make a long interruption, while one of exactly 180 s makes the
                    // group short.
                    if (mpe.SubEvents.Min(i => i.DurationMs) > _criteriaProvider.Settings.LongInterruptionTimeThreshold.TotalMilliseconds)
                    {
                        mpe.Type |= EventType.LongInterruption;
                    }
                    else
                    {
                        mpe.Type |= EventType.ShortInterruption;
                    }
                }
            }

            return multiphaseEvents;
        }

        private List<PQEvent> GetAllSubEvents()
        {
            return _record.PQRecord.GetAllSubEvents();
        }
    }
}
