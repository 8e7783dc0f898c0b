using System;
using System.Drawing;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Image helpers of the instrument windows (the firmware updater's background picture).
    /// </summary>
    internal static class ImageProcessingUtil
    {
        /// <summary>
        /// A copy of the image scaled, keeping its proportions, to fit in maxWidth x maxHeight.
        /// </summary>
        public static Image ScaleImageByMax(Image image, int maxWidth, int maxHeight)
        {
            if (image == null) return null;
            var ratio = Math.Min((double)maxWidth / image.Width, (double)maxHeight / image.Height);
            var size = new Size(Math.Max(1, (int)(image.Width * ratio)), Math.Max(1, (int)(image.Height * ratio)));
            var scaled = new Bitmap(size.Width, size.Height);
            using (var graphics = Graphics.FromImage(scaled))
            {
                graphics.DrawImage(image, 0, 0, size.Width, size.Height);
            }
            return scaled;
        }
    }
}
