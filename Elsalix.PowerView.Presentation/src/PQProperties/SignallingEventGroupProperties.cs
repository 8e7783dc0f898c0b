/*
 * Presents one PQSignallingEvent much like the event-group wrapper, without an event-type entry:
 * identity, start and stop times through DateConverter, an editable description and a sub-event
 * count.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    public class SignallingEventGroupProperties : GlobalizedProperties
    {
        private PQSignallingEvent pqEventGroup;

        [GlobalizedCategory("BasicInfo")]
        public string ID
        {
            get { return pqEventGroup.ID; }
        }

        [GlobalizedCategory("EventTimes")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime StartTime
        {
            get { return pqEventGroup.StartTime; }
        }

        [GlobalizedCategory("EventTimes")]
        [System.ComponentModel.TypeConverter(typeof(DateConverter))]
        public DateTime StopTime
        {
            // Shows the event's EndTime under the StopTime name.
            get { return pqEventGroup.EndTime; }
        }

        [GlobalizedCategory("EventDetails")]
        public string Description
        {
            get { return pqEventGroup.Description; }
            // Writes straight onto the signalling event.
            set { pqEventGroup.Description = value; }
        }

        public int NumberOfSubEvents
        {
            get { return pqEventGroup.SubEvents.Count; }
        }

        public override bool IsValidData()
        {
            return pqEventGroup != null;
        }

        /// <summary>
        /// A non-PQSignallingEvent argument yields a null field, which IsValidData reports as
        /// false; the getters would then throw.
        /// </summary>
        public SignallingEventGroupProperties(object eventGroup)
        {
            pqEventGroup = eventGroup as PQSignallingEvent;
        }
    }
}
