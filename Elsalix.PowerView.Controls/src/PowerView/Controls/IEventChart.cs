using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Controls
{
    /// <summary>
    /// Defines members of the event chart
    /// </summary>
    public interface IEventChart
    {
        /// <summary>
        /// Configures the events to display
        /// </summary>
        /// <param name="eventInfoList">Events to display</param>
        /// <param name="start">Start time</param>
        /// <param name="stop">Stop time</param>
        /// <param name="phaseType">Phase type</param>
        /// <param name="numberOfPhases">Number of phases</param>
        void SetEvents(IEnumerable<IEventInfo> eventInfoList, DateTime start, DateTime stop, PhaseType phaseType, int numberOfPhases);

        /// <summary>
        /// Scrolls the content so that the specified period is displayed at the center
        /// </summary>
        /// <param name="from">Start time</param>
        /// <param name="to">Stop time</param>
        void ScrollTo(DateTime from, DateTime to);

        /// <summary>
        /// Zooms in on the specified center time
        /// </summary>
        /// <param name="time">New center time</param>
        void ZoomIn(DateTime time);

        /// <summary>
        /// Zooms out from the specified center time
        /// </summary>
        /// <param name="time">New center time</param>
        void ZoomOut(DateTime time);

        /// <summary>
        /// Gets the start time of the selection
        /// </summary>
        DateTime SelectionStart { get; }

        /// <summary>
        /// Gets the end time of the selection
        /// </summary>
        DateTime SelectionEnd { get; }
    }
}
