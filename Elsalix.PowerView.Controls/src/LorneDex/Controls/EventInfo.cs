/*
 * Immutable event record implementing IEventInfo, with every value fixed at construction.
 */
using System;
using Elsalix.PowerView.Controls;

namespace Elsalix.LorneDex.Controls
{
    public class EventInfo : IEventInfo
    {

        public static EventInfo Empty
        {
            get
            {
                return _empty;
            }
        }

        /// <summary>
        /// The signal level comes third in the argument list, before start and stop, even though it
        /// is assigned last.
        /// </summary>
        public EventInfo(string name, string description, int signalLevel, DateTime start, DateTime stop, int phaseNo)
        {
            Name = name;
            Description = description;
            Start = start;
            Stop = stop;
            PhaseNo = phaseNo;
            SignalLevel = signalLevel;
        }

        public string Name { get; }
        public string Description { get; }
        public int SignalLevel { get; }
        public DateTime Start { get; }
        public DateTime Stop { get; }
        public int PhaseNo { get; }

        /// <summary>
        /// Empty has empty strings, level and phase zero, and both times at DateTime.MinValue.
        /// EventMap.MapToActual returns it for unknown events, so callers compare against it
        /// instead of null.
        /// </summary>
        private static readonly EventInfo _empty = new EventInfo("", "", 0, DateTime.MinValue, DateTime.MinValue, 0);
    }
}
