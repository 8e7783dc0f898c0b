/*
 * Couples a channel's interval group with its display color and seeds the axis min/max from the
 * group's values. IsMinMaxRange reports whether both a min and a max interval exist.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Analyzer
{
    public class ChannelAxis : AxisData
    {
        public Color Color { get; }
        public SameAxisMultipleIntervals Intervals { get; }

        public ChannelAxis(SameAxisMultipleIntervals intervals, Color color)
        {
            Color = color;
            Intervals = intervals;
            Properties.MinimumSeriesValue = intervals.MinValue;
            Properties.MaximumSeriesValue = intervals.MaxValue;
        }

        public bool IsMinMaxRange
        {
            get { return Intervals.MinInterval != null && Intervals.MaxInterval != null; }
        }
    }
}
