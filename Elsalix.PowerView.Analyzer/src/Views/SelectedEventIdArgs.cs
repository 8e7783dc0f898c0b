/*
 * Carries the start time, end time and phases of an event chosen or hovered in the event viewer;
 * EventsViewV3 matches rows on the two times and passes all three to the preview.
 */
using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.Views
{

    public class SelectedEventIdArgs : EventArgs
    {
        private int Id { get; }
        public DateTime StartTime { get; }
        public DateTime EndTime { get; }
        public List<int> Phases { get; }

        public SelectedEventIdArgs(int id, DateTime startTime, DateTime endTime, List<int> phases)
        {
            Id = id;
            StartTime = startTime;
            EndTime = endTime;
            Phases = phases;
        }
    }
}
