using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Prepares pictures (logos) for reports.
    /// </summary>
    public class ImageProcessor
    {
        /// <summary>
        /// An image of more than maxDpi dots per inch is resampled to maxDpi at the same printed
        /// size, so large scans do not swell the report; other images are returned as they are.
        /// </summary>
        public Image LimitImageDpi(Image image, int maxDpi)
        {
            if (image == null || (image.HorizontalResolution <= maxDpi && image.VerticalResolution <= maxDpi))
                return image;

            float scaleX = System.Math.Min(1f, maxDpi / image.HorizontalResolution);
            float scaleY = System.Math.Min(1f, maxDpi / image.VerticalResolution);
            var result = new Bitmap(System.Math.Max(1, (int)(image.Width * scaleX)), System.Math.Max(1, (int)(image.Height * scaleY)));
            result.SetResolution(image.HorizontalResolution * scaleX, image.VerticalResolution * scaleY);
            using (var g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, result.Width, result.Height);
            }
            return result;
        }
    }
}
