/*
 * Gives hierarchical tables a shared look. Measure methods return the text size plus a fixed
 * padding on every side. Draw methods frame each cell, fill headers grey and write one line of
 * text centred vertically. Derived classes choose only the horizontal alignment: data cells
 * through GetHorizontalAlignment, and header cells through GetHeaderHorizontalAlignment, which
 * centres unless overridden. SimpleHierarchicalTableRenderer centres data cells as well.
 */
using System.Drawing;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Draws headers in bold on a grey ground and data in the regular font, each cell framed.
    /// Derived renderers choose the text alignment per cell.
    /// </summary>
    public abstract class BaseHierarchicalTableRenderer : IHierarchicalTableRenderer
    {
        /// <summary>
        /// Given in pixels and converted to the Graphics page unit through Utility.Get1PixelWidth
        /// at each use, so measuring and drawing use the same padding.
        /// </summary>
        private const float PaddingPixels = 4f;

        /// <summary>
        /// Each renderer instance creates its own pair of fonts once; derived classes can supply
        /// other fonts.
        /// </summary>
        protected virtual Font HeaderFont { get; } = new Font("Arial", 8f, FontStyle.Bold);

        protected virtual Font DataFont { get; } = new Font("Arial", 8f, FontStyle.Regular);

        protected abstract StringAlignment GetHorizontalAlignment(int row, int col);

        protected virtual StringAlignment GetHeaderHorizontalAlignment(int level, int col)
        {
            return StringAlignment.Center;
        }

        public virtual SizeF MeasureHeaderCell(Graphics g, string text)
        {
            return Measure(g, text, HeaderFont);
        }

        public virtual SizeF MeasureDataCell(Graphics g, string text)
        {
            return Measure(g, text, DataFont);
        }

        public virtual void DrawHeaderCell(Graphics g, CellInfo cell)
        {
            // The grey fill comes first, so the frame and text drawn by Draw lie on top of it.
            g.FillRectangle(Brushes.Gainsboro, cell.Bounds);
            Draw(g, cell, HeaderFont, GetHeaderHorizontalAlignment(cell.HeaderLevel, cell.Column));
        }

        public virtual void DrawDataCell(Graphics g, CellInfo cell)
        {
            Draw(g, cell, DataFont, GetHorizontalAlignment(cell.Row, cell.Column));
        }

        private static SizeF Measure(Graphics g, string text, Font font)
        {
            // Empty or null text is measured as a space, so an empty cell still gets the height of
            // one text line.
            var size = g.MeasureString(string.IsNullOrEmpty(text) ? " " : text, font);
            // Padding applies to both sides: width and height each grow by twice the pixel
            // padding, for example 8 pixels in all.
            var padding = 2 * PaddingPixels * Utility.Get1PixelWidth(g.PageUnit);
            return new SizeF(size.Width + padding, size.Height + padding);
        }

        private static void Draw(Graphics g, CellInfo cell, Font font, StringAlignment alignment)
        {
            var bounds = cell.Bounds;
            g.DrawRectangle(Pens.Gray, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            var padding = PaddingPixels * Utility.Get1PixelWidth(g.PageUnit);
            // Text is inset horizontally only; its vertical place comes from the centred line
            // alignment.
            bounds.Inflate(-padding, 0);
            // No wrapping: text that does not fit on one line is cut and ends in an ellipsis.
            using (var format = new StringFormat(StringFormatFlags.NoWrap) { Alignment = alignment, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                g.DrawString(cell.Text ?? string.Empty, font, Brushes.Black, bounds, format);
        }
    }

    /// <summary>
    /// Centres every cell.
    /// </summary>
    public class SimpleHierarchicalTableRenderer : BaseHierarchicalTableRenderer
    {
        protected override StringAlignment GetHorizontalAlignment(int row, int col)
        {
            return StringAlignment.Center;
        }
    }
}
