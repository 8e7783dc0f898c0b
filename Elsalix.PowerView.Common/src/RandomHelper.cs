using System;
using System.Drawing;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Random values for the program's helpers (the energy report's extra chart colours).
    /// </summary>
    public static class RandomHelper
    {
        /// <summary>
        /// An opaque colour with random red, green and blue parts.
        /// </summary>
        public static Color RandomColor()
        {
            return Color.FromArgb(StaticRandom.Next(256), StaticRandom.Next(256), StaticRandom.Next(256));
        }
    }
}
