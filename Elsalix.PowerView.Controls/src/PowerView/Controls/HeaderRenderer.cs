/*
 * Draws the background and border of a header cell, either with the current visual-style theme or,
 * without themes, as a flat control-coloured box with a light top and left edge. The hover and
 * pressed states choose matching themed images. Subclasses supply GetMinCellWidth and usually draw
 * content on top after calling Render.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Elsalix.PowerView.Controls
{
public abstract class HeaderRenderer : ICustomRenderer
{
	/// <summary>
	/// The three themed renderers are created together on the first themed Render and then reused.
	/// </summary>
	private VisualStyleRenderer _headerRenderer;
	private VisualStyleRenderer _headerRendererHover;
	private VisualStyleRenderer _headerRendererClicked;
	private Pen _controlDarkPen;
	private Pen _controlLightPen;
	private Brush _controlBrush;
	/// <summary>
	/// Subclasses report the narrowest width, in pixels, that their header content needs.
	/// </summary>
	public abstract int GetMinCellWidth(int rowIndex, int colIndex);
	public HeaderRenderer()
	{
		_controlDarkPen = new Pen(SystemColors.ControlDark, 1f);
	}
	public virtual void Render(Graphics g, CellInfo cellInfo)
	{
		Rectangle cellBounds = cellInfo.CellBounds;
		// The top row is moved down one pixel and shortened by one: bounds (0,0,80,20) become
		// (0,1,80,19).
		if (cellInfo.RowIndex == 0)
		{
			cellBounds.Y++;
			cellBounds.Height--;
		}
		// The themed image is drawn two pixels wider than the cell but clipped to cellBounds, so
		// its rightmost two pixels are cut off.
		Rectangle rectangle = cellBounds;
		rectangle.Width += 2;
		if (Application.RenderWithVisualStyles)
		{
			if (_headerRenderer == null)
			{
                _headerRenderer = new VisualStyleRenderer(VisualStyleElement.Header.Item.Normal);
				_headerRendererHover = new VisualStyleRenderer(VisualStyleElement.Header.Item.Hot);
				_headerRendererClicked = new VisualStyleRenderer(VisualStyleElement.Header.Item.Pressed);
			}
			// MouseHover uses the Hot image and MouseDown the Pressed image; every other state
			// uses Normal.
			switch (cellInfo.CellState)
			{
			case CellState.MouseHover:
				if (_headerRendererHover != null)
				{
					_headerRendererHover.DrawBackground(g, rectangle, cellBounds);
				}
				break;
			case CellState.MouseDown:
				if (_headerRendererClicked != null)
				{
					_headerRendererClicked.DrawBackground(g, rectangle, cellBounds);
				}
				break;
			default:
				if (_headerRenderer != null)
				{
					_headerRenderer.DrawBackground(g, rectangle, cellBounds);
				}
				break;
			}
		}
		else
		{
			if (_controlBrush == null)
			{
				_controlBrush = new SolidBrush(SystemColors.Control);
			}
			g.FillRectangle(_controlBrush, cellBounds);
			if (_controlLightPen == null)
			{
				_controlLightPen = new Pen(SystemColors.ControlLightLight, 1f);
			}
            // Light lines one pixel inside the top and left edges give the unthemed cell a raised
            // look.
            g.DrawLine(_controlLightPen, cellBounds.X + 1, (cellBounds.Y + 1), cellBounds.X + cellBounds.Width, (cellBounds.Y + 1));
            g.DrawLine(_controlLightPen, (cellBounds.X + 1), (cellBounds.Y + 1), (cellBounds.X + 1), cellBounds.Y + cellBounds.Height);
		}
		// The dark outline is drawn in both modes. DrawRectangle covers Width + 1 pixels, so an
		// 80-wide cell at x=0 is outlined from x=0 to x=80.
		g.DrawRectangle(_controlDarkPen, cellBounds);
	}
}
}
