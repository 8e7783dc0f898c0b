// The part of the command painter that takes its colours, brushes and fonts from the system settings.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DravoTec.WinForms.Internal
{
	public sealed partial class PaintXP
	{
		/// <summary>
		/// Builds the brushes and colours of buttons and menus from the system colours; with
		/// force, also the shared style used for list items.
		/// </summary>
		public void SyncSystem(bool force, CommandStyles style)
		{
			colorBackBase = SystemColors.Control;
			colorBackOff = SystemColors.Control;
			colorBackTop = ControlPaint.LightLight(colorBackBase);
			colorBackMiddle = colorBackBase;
			colorBackBottom = ControlPaint.Dark(colorBackBase, 0.05f);
			colorBackOnTop = ControlPaint.LightLight(SystemColors.Highlight);
			colorBackOnMiddle = ControlPaint.Light(SystemColors.Highlight, 0.8f);
			colorBackOnBottom = ControlPaint.Light(SystemColors.Highlight, 0.6f);
			colorBackDownTop = ControlPaint.Light(SystemColors.Highlight, 0.6f);
			colorBackDownMiddle = ControlPaint.Light(SystemColors.Highlight, 0.4f);
			colorBackDownBottom = ControlPaint.Light(SystemColors.Highlight, 0.2f);

			ReplaceBrush(ref brushBack, colorBackBase);
			ReplaceBrush(ref brushBackOn, colorBackOnMiddle);
			ReplaceBrush(ref brushBackDown, colorBackDownMiddle);
			if (penSeparatorDark != null)
				penSeparatorDark.Dispose();
			penSeparatorDark = new Pen(SystemColors.ControlDark);

			if (force || cmdPaintStatic.brushBack == null)
			{
				cmdPaintStatic.brushBack = SystemBrushes.Window;
				cmdPaintStatic.brushText = SystemBrushes.WindowText;
				cmdPaintStatic.brushTextDisabled = new SolidBrush(SystemColors.GrayText);
				cmdPaintStatic.penSeparatorDark = SystemPens.ControlDark;
				cmdPaintStatic.penSeparatorLight = SystemPens.ControlLightLight;
				cmdPaintStatic.fontText = font ?? SystemFonts.MenuFont;
				cmdPaintStatic.cmdStyle = style;
			}
			bSystemSynced = true;
		}

		private static void ReplaceBrush(ref Brush brush, Color color)
		{
			if (brush != null)
				brush.Dispose();
			brush = new SolidBrush(color);
		}
	}
}
