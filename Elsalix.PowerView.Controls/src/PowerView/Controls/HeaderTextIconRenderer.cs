/*
 * Extends the centred header text with an optional icon that is requested per cell through
 * ColumnHeaderIconNeeded. When an image is supplied, the text is shifted right by half of padding
 * plus image width and the icon is placed just left of it. The shift is passed through _textOffset
 * and imagePosition, which the GetStringPosition override reads and writes during base.Render.
 */
using System;
using System.Drawing;

namespace Elsalix.PowerView.Controls
{
public class HeaderTextIconRenderer : HeaderTextRenderer
{
	private readonly int _padding;
	/// <summary>
	/// Must be set before base.Render or GetMinCellWidth runs, because GetStringPosition reads it.
	/// </summary>
	private int _textOffset;
    private Point imagePosition;
    public event EventHandler<CellIconNeededEventArgs> ColumnHeaderIconNeeded;
    public HeaderTextIconRenderer(Font font, Color textColor, int padding)
		: base(font, textColor)
	{
		_padding = padding;
	}
    /// <summary>
    /// For example, with padding 4 and a 16-pixel icon (offset 20) and text centred at x=50, the
    /// text moves to 60 and the icon to 42, ending at 58, which leaves a 2-pixel gap.
    /// </summary>
    protected override Point GetStringPosition(Graphics g, string text, Rectangle bounds)
    {
        Point stringPosition = base.GetStringPosition(g, text, bounds);
        imagePosition = stringPosition;
        imagePosition.Offset(2 - _textOffset / 2, 1);
        stringPosition.Offset(_textOffset / 2, 0);
        return stringPosition;

    }
    /// <summary>
    /// The icon is drawn after base.Render, because imagePosition is only filled in while the text
    /// is being positioned.
    /// </summary>
    public override void Render(Graphics g, CellInfo cellInfo)
    {
        var e = new CellIconNeededEventArgs(cellInfo.RowIndex, cellInfo.ColumnIndex);
        OnColumnHeaderIconNeeded(e);
        if (e.Image != null)
        {
            _textOffset = _padding + e.Image.Width;
            base.Render(g, cellInfo);
            g.DrawImage(e.Image, imagePosition.X, imagePosition.Y, e.Image.Width, e.Image.Height);
        }
        else
        {
            _textOffset = 0;
            base.Render(g, cellInfo);
        }

    }

    /// <summary>
    /// Adds padding plus icon width to the text width: 44 from the base plus 20 gives 64.
    /// </summary>
    public override int GetMinCellWidth(int rowIndex, int colIndex)
    {
        var e = new CellIconNeededEventArgs(rowIndex, colIndex);
        OnColumnHeaderIconNeeded(e);
        if (e.Image == null)
        {
            return base.GetMinCellWidth(rowIndex, colIndex);
        }

        _textOffset = _padding + e.Image.Width;
        return base.GetMinCellWidth(rowIndex, colIndex) + _textOffset;
    }

	/// <summary>
	/// Handler exceptions are logged and swallowed; e.Image then holds whatever was set before the
	/// exception.
	/// </summary>
	protected virtual void OnColumnHeaderIconNeeded(CellIconNeededEventArgs e)
	{
		try
		{
            ColumnHeaderIconNeeded?.Invoke(this, e);
		}
		catch (Exception ex)
		{
            Elsalix.PowerView.Common.Log.WriteException(this, ex);
		}
	}

}
}
