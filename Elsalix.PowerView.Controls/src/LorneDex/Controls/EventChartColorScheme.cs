/*
 * Holds the three drawing resources for painting one event rectangle: a brush for the interior,
 * plus a dark pen and a light pen for its edges. The constructor sets them once, and afterwards
 * they are only read.
 */
using System.ComponentModel;
using System.Drawing;

namespace Elsalix.LorneDex.Controls
{
    internal class EventChartColorScheme
    {
        private readonly Pen _darkBorder;
        private readonly Pen _lightBorder;
        private readonly Brush _fill;

        /// <summary>
        /// Stores the given objects as they are, with no null checks. The class never disposes
        /// them, so whoever created them still owns them.
        /// </summary>
        public EventChartColorScheme(Brush fill, Pen darkBorder, Pen lightBorder)
        {
            _fill = fill;
            _darkBorder = darkBorder;
            _lightBorder = lightBorder;
        }

        [Description("Indicates the rectangle fill.")]
        public Brush Fill
        {
            get
            {
                return _fill;
            }
        }

        [Description("Indicates the dark border.")]
        public Pen DarkBorder
        {
            get
            {
                return _darkBorder;
            }
        }

        [Description("Indicates the light border.")]
        public Pen LightBorder
        {
            get
            {
                return _lightBorder;
            }
        }
    }
}
