using System;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// arguments for an event that is raised when a new frequency is selected
    /// </summary>
    public class FrequencyEventArgs : EventArgs
    {
        public double Frequency { get; }

        /// <summary>
        /// Frequency is set once here and cannot change afterwards.
        /// </summary>
        public FrequencyEventArgs(double frequency)
        {
            Frequency = frequency;
        }
    }
}
