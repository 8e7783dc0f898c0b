/*
 * Exposes one PQEvent's fields to a property display, grouped by localized category, with start
 * and stop times shown through DateConverter so sentinel dates appear blank. Only Description
 * writes back to the event.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PQProperties
{
    public class EventGroupProperties : GlobalizedProperties
    {
        private PQEvent pqEventGroup;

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
        public string EventType
        {
            get { return Localization.GetEventGroupTypeList(pqEventGroup); }
        }

        [GlobalizedCategory("EventDetails")]
        public string Description
        {
            get { return pqEventGroup.Description; }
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
        /// A non-PQEvent argument leaves the field null; IsValidData then returns false and the
        /// getters would throw, so check it first.
        /// </summary>
        public EventGroupProperties(object eventGroup)
        {
            pqEventGroup = eventGroup as PQEvent;
        }
    }
}
