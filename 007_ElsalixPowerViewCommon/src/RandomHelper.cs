using System;
using System.Drawing;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Random values for the program's helpers (the energy report's extra chart colours).
    /// </summary>
    public static class RandomHelper
    {
        private static readonly Random Random = new Random();

        /// <summary>
        /// An opaque colour with random red, green and blue parts.
        /// </summary>
        public static Color RandomColor()
        {
            lock (Random)
                return Color.FromArgb(Random.Next(256), Random.Next(256), Random.Next(256));
        }
    }
}
