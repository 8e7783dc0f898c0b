/*
 * Plain container of chart layout values: axes bounds, time span, scale, stripe and event sizes,
 * level count and seconds per pixel, all public fields with no logic.
 */
using System.Drawing;

namespace Elsalix.LorneDex.Controls
{
    internal class Precalculated
    {
        public Rectangle AxesBounds;
        public double TotalSpanSeconds;
        public double ScaleFactor;
        public double Width;
        public double Height;
        public double StripeHeight;
        public int EventHeight;
        public int FirstPhaseOffset;
        public int NumberOfEventLevels;
        public double SecondsPerPixel;
    }
}
