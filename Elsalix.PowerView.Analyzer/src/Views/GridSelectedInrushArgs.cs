using System;
using System.Collections.Generic;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    ///     Provides information for inrush grid item selection use case
    /// </summary>
    public class GridSelectedInrushArgs : EventArgs
    {
        public GridSelectedInrushArgs(int id, DateTime triggerTime, IEnumerable<int> channels)
        {
            Id = id;
            TriggerTime = triggerTime;
            Channels = channels;
        }

        /// <summary>
        /// Private, so subscribers can read only the trigger time and the channels.
        /// </summary>
        private int Id { get; }

        public DateTime TriggerTime { get; }

        public IEnumerable<int> Channels { get; }
    }
}
