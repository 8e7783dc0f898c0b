/*
 * Event arguments that carry a chart window length, plus a variant that also says whether the
 * window is switched on.
 */
using System;

namespace Elsalix.PowerView.Analyzer.ViewControls
{
    public class ChartWindowArgs : EventArgs
    {
        public TimeSpan Span
        {
            get; private set;
        }

        public ChartWindowArgs(TimeSpan timeSpan)
        {
            Span = timeSpan;
        }
    }

    public class ChartWindowEnabledArgs : ChartWindowArgs
    {
        public bool Enabled
        {
            get; private set;
        }

        /// <summary>
        /// Adds the on/off flag to the span; both values are fixed at construction.
        /// </summary>
        public ChartWindowEnabledArgs(TimeSpan span, bool enabled) : base(span)
        {
            Enabled = enabled;
        }
    }
}
