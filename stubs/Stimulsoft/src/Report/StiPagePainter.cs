// Stand-in's page painter: draws a rendered page's items onto any Graphics (viewer, printer, PDF and HTML images).
using System.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report
{
    internal static class StiPagePainter
    {
        /// <summary>Draws the page with its top-left corner at the origin, in hundredths of an inch times scale.</summary>
        public static void Paint(Graphics g, StiPage page, float scale)
        {
            var state = g.Save();
            g.ScaleTransform(scale, scale);
            g.FillRectangle(Brushes.White, 0, 0, StiPage.PageWidth, StiPage.PageHeight);
            foreach (var item in page.Items)
            {
                if (item.Fill.HasValue && item.Fill.Value.A > 0)
                    using (var brush = new SolidBrush(item.Fill.Value))
                        g.FillRectangle(brush, item.Bounds);
                if (item.Image != null)
                    g.DrawImage(item.Image, FitImage(item.Image, item.Bounds));
                if (item.Text != null)
                {
                    using (var brush = new SolidBrush(item.TextColor))
                    using (var format = new StringFormat { Alignment = item.Alignment, LineAlignment = item.LineAlignment })
                        g.DrawString(item.Text, item.Font, brush, RectangleF.Inflate(item.Bounds, -2, -2), format);
                }
                if (item.BorderColor.HasValue)
                    using (var pen = new Pen(item.BorderColor.Value, 0.5f))
                        g.DrawRectangle(pen, item.Bounds.X, item.Bounds.Y, item.Bounds.Width, item.Bounds.Height);
            }
            g.Restore(state);
        }

        /// <summary>The image scaled into the bounds, keeping its shape.</summary>
        public static RectangleF FitImage(Image image, RectangleF bounds)
        {
            var scale = System.Math.Min(bounds.Width / image.Width, bounds.Height / image.Height);
            var width = image.Width * scale;
            var height = image.Height * scale;
            return new RectangleF(bounds.X + (bounds.Width - width) / 2, bounds.Y, width, height);
        }

        public static Bitmap ToBitmap(StiPage page, float dpi)
        {
            var scale = dpi / 100f;
            var bitmap = new Bitmap((int)(StiPage.PageWidth * scale), (int)(StiPage.PageHeight * scale));
            bitmap.SetResolution(dpi, dpi);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                Paint(g, page, scale);
            }
            return bitmap;
        }
    }
}
