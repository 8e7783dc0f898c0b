using Elsalix.PowerView.Common;
using Elsalix.PowerView.Controls;
using Elsalix.PowerView.PQ;
using System;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Adapts a localized event to the chart's event-marker interface.
    /// </summary>
    public class ChartEventInfo : IEventInfo
    {
        private readonly Presentation.ClassLocalization.LocalizedPQEvent _event;

        public ChartEventInfo(Presentation.ClassLocalization.LocalizedPQEvent pqEvent)
        {
            _event = pqEvent;
        }

        #region IEventInfo interface

        public string Name => _event.EventType;

        public string Description => _event.EventType;

        /// <summary>
        /// Checks run in order, so an event carrying several flags takes the first match: -1 for
        /// a dip start, -2 for a dip or swell end, 1 for an interruption start, otherwise 0.
        /// </summary>
        public int SignalLevel
        {
            get
            {
                EventType undershootEvents = EventType.DipStart;
                EventType overshootEvents = EventType.InterruptionStart;

                if ((_event.ActualEvent.Type & undershootEvents) > 0)
                    return -1;

                if ((_event.ActualEvent.Type & EventType.DipEnd) > 0
                || (_event.ActualEvent.Type & EventType.SwellEnd) > 0)
                    return -2;

                if ((_event.ActualEvent.Type & overshootEvents) > 0)
                    return 1;

                return 0;
            }
        }

        public DateTime Start => _event.StartTime;

        public DateTime Stop => _event.EndTime;

        public int PhaseNo => _event.ActualEvent.PhaseNo;
        #endregion
    }
}
