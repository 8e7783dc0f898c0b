/*
 * Event arguments that carry one MultipleIntervals instance from the raiser to its handlers;
 * handlers can also replace it.
 */
using System;

using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation
{
    public class MultipleIntervalsEventArgs : EventArgs
    {
        public MultipleIntervalsEventArgs(MultipleIntervals multipleIntervals)
        {
            MultipleIntervals = multipleIntervals;
        }

        public MultipleIntervals MultipleIntervals
        { get; set; }
    }
}
