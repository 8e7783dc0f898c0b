/*
 * Event arguments that carry one TimeSpan, set in the constructor and read-only afterwards.
 */
using System;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    public class EvmenoEventArgs : EventArgs
    {
        public EvmenoEventArgs(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
        }

        public TimeSpan TimeSpan { get; }
    }
}
