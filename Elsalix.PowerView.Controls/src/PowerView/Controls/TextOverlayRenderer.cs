/*
 * Paints a DataGridView cell's background, including the selection, during cell painting and then
 * draws text centred on it. The text is supplied through ColumnHeaderTextNeeded. In unthemed mode,
 * the text is nudged down one pixel and uses the highlight-text colour on selected cells.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Controls
{
public class TextOverlayRenderer
{
    public event EventHandler<CellTextNeededEventArgs> ColumnHeaderTextNeeded;
    public void Render(DataGridViewCellPaintingEventArgs e, Font font)
    {
        // Passing true also paints the selection background for selected cells.
        e.PaintBackground(e.CellBounds, true);
        Graphics graphics = e.Graphics;
        var args = new CellTextNeededEventArgs(e.RowIndex, e.ColumnIndex);
        OnColumnHeaderTextNeeded(args);
        if (args.Text != null)
        {
            Point centeredTextLocation = Utility.GetCenteredTextLocation(graphics, font, args.Text, e.CellBounds);
            // With visual styles, the text colour stays ControlText even when the cell is
            // selected.
            Color textColor = SystemColors.ControlText;
            if (!Application.RenderWithVisualStyles)
            {
                centeredTextLocation.Offset(0, 1);
                if ((e.State & DataGridViewElementStates.Selected) > DataGridViewElementStates.None)
                {
                    textColor = SystemColors.HighlightText;
                }
            }

            // The brush is created and disposed on each call.
            using (SolidBrush textBrush = new SolidBrush(textColor))
            {
                graphics.DrawString(args.Text, font, textBrush, centeredTextLocation);
            }
        }
    }
    /// <summary>
    /// Unlike the header renderers, handler exceptions are not caught here and propagate to the
    /// caller.
    /// </summary>
    protected virtual void OnColumnHeaderTextNeeded(CellTextNeededEventArgs e)
    {
        ColumnHeaderTextNeeded?.Invoke(this, e);
    }
}
}
