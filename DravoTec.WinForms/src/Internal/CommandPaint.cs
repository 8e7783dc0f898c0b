/*
 * Bundles the brushes, pens, font, gaps and style used to paint a command, and disposes the GDI
 * objects it creates.
 */
using System;
using System.Drawing;

namespace DravoTec.WinForms.Internal
{
	public struct CommandPaint : IDisposable
	{
		public IPainter painterBack;
		public Brush brushBack;
		public Pen penSeparatorDark;
		public Pen penSeparatorLight;
		public Brush brushText;
		public SolidBrush brushTextDisabled;
		public Font fontText;
		public int xGapText;
		public CommandStyles cmdStyle;
		public int imageGap;

		/// <summary>
		/// A painter, when set, takes precedence over brushBack.
		/// </summary>
		public void DrawBackground(IGraphicsEx gx, Rectangle r)
		{
			if(painterBack != null)
				painterBack.Paint(gx, r);
			else
				gx.FillRectangle(brushBack, r);
		}

		/// <summary>
		/// Disposes only the two separator pens, brushBack and brushTextDisabled, and nulls each
		/// one so a second call does nothing. painterBack, brushText and fontText are not disposed
		/// here. Because this is a struct, the nulling affects only this copy.
		/// </summary>
		public void Dispose()
		{
			if(penSeparatorDark != null)
			{
				penSeparatorDark.Dispose();
				penSeparatorDark = null;
			}
			if(penSeparatorLight != null)
			{
				penSeparatorLight.Dispose();
				penSeparatorLight = null;
			}
			if(brushBack != null)
			{
				brushBack.Dispose();
				brushBack = null;
			}
			if(brushTextDisabled != null)
			{
				brushTextDisabled.Dispose();
				brushTextDisabled = null;
			}
		}
	}
}
