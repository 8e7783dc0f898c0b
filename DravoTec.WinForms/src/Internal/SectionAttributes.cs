/*
 * Per-section drawing settings. ReadLineInfo fills the tick mark, visibility, grid pen and dash
 * choice from a line, and Dispose releases the font, text drawer and pen.
 */
using System;
using System.Drawing;

namespace DravoTec.WinForms.Internal
{
	public struct SectionAttributes: IDisposable
	{
		/// <summary>
		/// A grid line supplies its own tick mark and visibility.
		/// </summary>
		public void ReadGridInfo(PaintMarkBase pms, GridLine gridLine, HighlightState highlightState)
		{
			ReadLineInfo(pms, gridLine, gridLine.TickMark, gridLine.Visible, highlightState);
		}

		public void ReadLineInfo(PaintMarkBase pms, Line line, TickMark tick, bool visible, HighlightState highlightState)
		{
			tickMark = tick;
			showGrid = visible;
			penGrid = pms.CreatePenWithDimming(line, highlightState);
			// Dashed drawing is chosen only when the Show3D flag is set and the grid pen is not
			// solid.
			dashLine = !pms.IsFlag(AttributesFlags.Show3D) ? false : !PersistenceHelper.IsSolid(penGrid);
		}

		public Font					font;
		public DrawText				TextDrawing;
		public Color				colorInterlaced;
		public bool					showGrid;
		public Pen					penGrid;
		public TickMark				tickMark;
		public bool					major, interlaced, dashLine;
	
		public void Dispose()
		{
			if(font != null)
			{
				font.Dispose();
				font = null;
			}
			if(TextDrawing != null)
			{
				TextDrawing.Dispose();
				TextDrawing = null;
			}
			if(penGrid != null)
			{
				penGrid.Dispose();
				penGrid = null;
			}
		}
	};

}
