/*
 * Collects multiphase interruption events from one record: event groups with any subevent marking
 * a global interrupt start or end are expanded for the record's phase count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.PQ
{
	public class RecordMultiphaseEventsProvider
	{
		public class RecordInterruptsProvider : IRecordMultiphaseEventProvider
		{
			private readonly PQDataSingleRecord _rec;

			public RecordInterruptsProvider(PQDataSingleRecord rec)
			{
				_rec = rec;
			}

			private IEnumerable<PQEvent> GetInterrupts()
			{
				return _rec.PQRecord.PQEventGroups.Where(x => x.SubEvents.Any(y => y.IsGlobalIntrerruptStart || y.IsGlobalIntrerruptEnd));
			}

			public IEnumerable<PQEvent> GetMultiphase()
			{
				// The expanded events are then kept only where Type equals the combined
				// Interruption and EventGroup flags exactly; a type that merely contains
				// Interruption does not pass.
				return GetInterrupts().SelectMany(evt => evt.GetMultiphaseEvents(_rec.GetPhaseCount()).Where(x => x.Type == (EventType.Interruption | EventType.EventGroup)));
			}
		}
	}
}
