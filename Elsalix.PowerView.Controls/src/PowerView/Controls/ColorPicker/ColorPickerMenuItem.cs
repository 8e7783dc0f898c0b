/*
 * Hosts a Panel in a menu and paints the 32 Palette colours on it in rows of eight 18-pixel cells.
 * Painting and mouse clicks both go through GetSwatch, so drawing and hit-testing share one
 * layout; a click on a swatch ends in SelectColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Controls.ColorPicker
{
    /// <summary>
    /// A grid of colour swatches inside a menu. Clicking a swatch raises ColorSelected with its
    /// colour and closes the menu; the swatch of the current colour is framed.
    /// </summary>
    public class ColorPickerMenuItem : ToolStripControlHost
    {
        private const int Columns = 8;
        private const int Cell = 18;

        private static readonly Color[] Palette =
        {
            Color.Salmon, Color.LightCoral, Color.Red, Color.DarkRed, Color.Orange, Color.Gold, Color.Yellow, Color.Khaki,
            Color.LightGreen, Color.LimeGreen, Color.Green, Color.DarkGreen, Color.Aquamarine, Color.Turquoise, Color.Teal, Color.DarkCyan,
            Color.LightBlue, Color.SkyBlue, Color.RoyalBlue, Color.Navy, Color.Plum, Color.Violet, Color.Purple, Color.Indigo,
            Color.White, Color.Gainsboro, Color.Silver, Color.DarkGray, Color.Gray, Color.DimGray, Color.SaddleBrown, Color.Black,
        };

        private Color _color;

        public event EventHandler<ColorEventArgs> ColorSelected;

        public ColorPickerMenuItem(Color color) : base(new Panel())
        {
            _color = color;
            // Width is 8 * 18 + 1 = 145; rows round up, (32 + 7) / 8 = 4, so the height is 4 * 18
            // + 1 = 73.
            Control.Size = new Size(Columns * Cell + 1, (Palette.Length + Columns - 1) / Columns * Cell + 1);
            Control.Paint += OnPaintSwatches;
            Control.MouseUp += OnSwatchClicked;
        }

        public Color Color => _color;

        private static Rectangle GetSwatch(int index)
        {
            // Leaves a one-pixel gap around each 16-pixel square; index 10 is column 2, row 1, at
            // (37, 19). A click in a gap matches no swatch and does nothing.
            return new Rectangle(index % Columns * Cell + 1, index / Columns * Cell + 1, Cell - 2, Cell - 2);
        }

        private void OnPaintSwatches(object sender, PaintEventArgs e)
        {
            for (int i = 0; i < Palette.Length; i++)
            {
                var r = GetSwatch(i);
                using (var brush = new SolidBrush(Palette[i]))
                {
                    e.Graphics.FillRectangle(brush, r);
                }
                // Compared by ARGB value, so a colour equal in value to a palette entry frames it
                // even when one of them has a name and the other does not.
                e.Graphics.DrawRectangle(Palette[i].ToArgb() == _color.ToArgb() ? Pens.Black : Pens.Gray, r);
            }
        }

        private void OnSwatchClicked(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < Palette.Length; i++)
            {
                if (GetSwatch(i).Contains(e.Location))
                {
                    SelectColor(Palette[i]);
                    return;
                }
            }
        }

        /// <summary>
        /// Takes the colour as the user's choice: raises ColorSelected and closes the menu.
        /// </summary>
        public void SelectColor(Color color)
        {
            _color = color;
            Control.Invalidate();
            ColorSelected?.Invoke(this, new ColorEventArgs(color));
            // Hides the menu this item is in, then walks up through the items that opened it and
            // closes each drop-down holding them, so a nested submenu closes with its parents.
            GetCurrentParent()?.Hide();
            for (ToolStripItem owner = OwnerItem; owner != null; owner = owner.OwnerItem)
            {
                (owner.Owner as ToolStripDropDown)?.Close(ToolStripDropDownCloseReason.ItemClicked);
            }
        }
    }
}
