/*
 * Draws header text over the HeaderRenderer background, asking for the text of each cell through
 * ColumnHeaderTextNeeded. The text is centred in the cell with the configured font and colour, and
 * cells without text keep only the background. GetMinCellWidth uses the same event to measure the
 * text plus 4 pixels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Controls
{
public class HeaderTextRenderer : HeaderRenderer
{
    private readonly Font _font;
    /// <summary>
    /// Created once from the constructor's colour and reused for every cell.
    /// </summary>
    private readonly Brush _textBrush;
    public event EventHandler<CellTextNeededEventArgs> ColumnHeaderTextNeeded;
    public HeaderTextRenderer(Font font, Color textColor)
    {
        _font = font;
        _textBrush = new SolidBrush(textColor);
    }
    public override void Render(Graphics g, CellInfo cellInfo)
    {
        base.Render(g, cellInfo);
        var e = new CellTextNeededEventArgs(cellInfo.RowIndex, cellInfo.ColumnIndex);
        OnColumnHeaderTextNeeded(e);
        // A null text leaves only the background and border, and GetStringPosition is not called.
        if (e.Text == null)
        {
            return;
        }

        // The position is taken from the full CellBounds, not the one-pixel-shortened area the
        // base uses for the top row.
        Point stringPosition = GetStringPosition(g, e.Text, cellInfo.CellBounds);
        if (!Application.RenderWithVisualStyles)
        {
            // Moves the text down one pixel to match the raised unthemed look.
            stringPosition.Offset(0, 1);
        }
        g.DrawString(e.Text, _font, _textBrush, stringPosition);
    }
    protected virtual Point GetStringPosition(Graphics g, string text, Rectangle bounds)
    {
        var size = g.MeasureString(text, _font).ToSize();
        // MeasureString's size is truncated to whole pixels; a 40-wide text in an 80-wide cell at
        // x=0 starts at x=20.
        return new Point(bounds.X + (bounds.Width - size.Width) / 2, bounds.Y + (bounds.Height - size.Height) / 2);
    }
    protected virtual void OnColumnHeaderTextNeeded(CellTextNeededEventArgs e)
    {
        try
        {
            ColumnHeaderTextNeeded?.Invoke(this, e);
        }
        catch (Exception ex)
        {
            // Handler exceptions are logged and swallowed, so one failing handler does not stop
            // painting.
            Log.WriteException(this, "", ex);
        }
    }

    public override int GetMinCellWidth(int rowIndex, int colIndex)
    {
        var args = new CellTextNeededEventArgs(rowIndex, colIndex);
        OnColumnHeaderTextNeeded(args);
        if (args.Text == null)
        {
            // With no text, 4 pixels is still reported as the minimum width.
            return 4;
        }
        return 4 + Utility.MeasureDisplayStringWidth(args.Text, _font);
    }
}
}
