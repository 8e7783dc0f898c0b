using System;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    ///     Provides information for transient grid item selection use case
    /// </summary>
    public class GridSelectedTransientArgs : EventArgs
    {
        public GridSelectedTransientArgs(int id, DateTime triggerTime, int phase)
        {
            Id = id;
            TriggerTime = triggerTime;
            Phase = phase;
        }

        /// <summary>
        /// Private, so subscribers can read only the trigger time and the phase.
        /// </summary>
        private int Id { get; }

        public DateTime TriggerTime { get; }

        public int Phase { get; }
    }
}
