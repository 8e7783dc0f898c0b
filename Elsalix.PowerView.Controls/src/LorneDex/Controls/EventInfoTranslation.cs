/*
 * Wraps an existing event with a different start and stop, passing name, description, signal level
 * and phase through to the wrapped event. EventMap uses it to cut one event into the pieces that
 * stay visible around shorter events overlapping it on the same phase.
 */
using System;
using Elsalix.PowerView.Controls;

namespace Elsalix.LorneDex.Controls
{
    public class EventInfoTranslation : IEventInfo
    {

        private readonly IEventInfo _info;
        private readonly DateTime _start;
        private readonly DateTime _stop;
        /// <summary>
        /// The new times are not checked against the wrapped event's times. EventMap can produce a
        /// piece whose start equals its stop when two events begin at the same moment.
        /// </summary>
        public EventInfoTranslation(IEventInfo eventInfo, DateTime start, DateTime stop)
        {
            _info = eventInfo;
            _start = start;
            _stop = stop;
        }

        public string Name
        {
            get
            {
                return _info.Name;
            }
        }

        public string Description
        {
            get
            {
                return _info.Description;
            }
        }

        public int SignalLevel
        {
            get
            {
                return _info.SignalLevel;
            }
        }

        public DateTime Start
        {
            get
            {
                return _start;
            }
        }

        public DateTime Stop
        {
            get
            {
                return _stop;
            }
        }

        public int PhaseNo
        {
            get
            {
                return _info.PhaseNo;
            }
        }
        
    }
}
