using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Controls.ColorPicker
{
    /// <summary>
    /// A menu entry whose image is a swatch of the current colour; a ColorPickerMenuItem goes in its
    /// drop-down.
    /// </summary>
    public class ColorPickerMenu : ToolStripMenuItem
    {
        public ColorPickerMenu(string text, Color color) : base(text, CreateSwatch(color))
        {
        }

        internal static Image CreateSwatch(Color color)
        {
            var bitmap = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(bitmap))
            using (var brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, 1, 1, 14, 14);
                g.DrawRectangle(Pens.Gray, 1, 1, 13, 13);
            }
            return bitmap;
        }
    }
}
