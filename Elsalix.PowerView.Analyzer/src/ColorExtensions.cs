using System;
using System.Drawing;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Colour shading for chart sections.
    /// </summary>
    internal static class ColorExtensions
    {
        /// <summary>
        /// The colour with gain added to each of red, green and blue (a negative gain darkens),
        /// clamped to 0..255, and the given alpha.
        /// </summary>
        public static Color GetLighterColor(this Color color, int gain, int alpha)
        {
            return Color.FromArgb(Clamp(alpha), Clamp(color.R + gain), Clamp(color.G + gain), Clamp(color.B + gain));
        }

        private static int Clamp(int value)
        {
            return Math.Max(0, Math.Min(255, value));
        }
    }
}
