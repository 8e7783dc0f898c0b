/*
 * Holds an immutable copy of an event's type and its start and end times, taken from a PQEvent or
 * given directly.
 */
using System;

namespace Elsalix.PowerView.PQ
{
    class EventSpan
    {
        private readonly DateTime _startTime;
        private readonly DateTime _endTime;
        private readonly EventType _eventType;

        public DateTime StartTime
        {
            get { return _startTime; }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
        }

        public EventType EventType
        {
            get { return _eventType; }
        }

        public EventSpan(PQEvent e)
        {
            _eventType = e.Type;
            _startTime = e.StartTime;
            _endTime = e.EndTime;
        }

        public EventSpan(EventType eType, DateTime startTime, DateTime endTime)
        {
            _eventType = eType;
            _startTime = startTime;
            _endTime = endTime;
        }
    }
}
