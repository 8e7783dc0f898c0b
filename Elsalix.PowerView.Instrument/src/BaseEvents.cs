/*
 * Rebuilds the events of a record that is not a waveform snapshot: all existing entries are taken
 * out, filtered by type and by the system-events setting, and the kept ones are added back grouped
 * by start time.
 */
using System.Collections.Generic;

using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Instrument
{
    internal class BaseEvents : IPostProcessing
    {
        public void Process(PQDataSingleRecord pqDataSingleRecord)
        {
            if (pqDataSingleRecord.IsRecordWaveformSnapshot)
            {
                return;
            }

            // Entries are copied to a separate list first, so the removal loop below does not
            // modify the collection it is enumerating.
            List<PQEvent> gbEvents = new List<PQEvent>();
            foreach (var pqEvent in pqDataSingleRecord.PQRecord.PQEventGroups)
            {
                gbEvents.Add(pqEvent);
            }
            foreach (var gbEvent in gbEvents)
            {
                pqDataSingleRecord.PQRecord.PQEventGroups.Remove(gbEvent);
            }

            if (gbEvents != null && gbEvents.Count > 0)
            {
                List<PQEvent> newGroupedEvents = new List<PQEvent>();

                foreach (PQEvent gbEvt in gbEvents)
                {
                    // An event is kept when system events are enabled or it is not a system event,
                    // and it is neither a group nor of Unknown type.
                    if (Settings.Current.SaveSystemEvents || !gbEvt.IsEventTypeSystem)
                    {
                        if (!gbEvt.IsEventTypeGroup && gbEvt.Type != EventType.Unknown)
                        {
                            newGroupedEvents.Add(gbEvt);
                        }
                    }
                }
                pqDataSingleRecord.PQRecord.AddEventsAndGroupByStartTime(newGroupedEvents);
            }
        }
    }
}
