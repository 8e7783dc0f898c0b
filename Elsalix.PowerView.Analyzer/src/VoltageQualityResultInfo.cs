/*
 * A header control that paints a large title line and a smaller details line, then sets its own
 * height to fit the painted text. SetStatus stores the result and repaints at once. A non-null
 * result paints the summary title with empty details, and null paints the calculating title with
 * its details text. Because the height is recomputed on every paint, the control grows or shrinks
 * with font and text changes.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
	/// <summary>
	/// Simple Voltage Quality Result Info status control.
	/// </summary>
	[SuppressMessage("ReSharper", "LocalizableElement")]
	public class VoltageQualityResultInfo : Control
	{
		private ResultInfo _resultInfo = null;

		public VoltageQualityResultInfo()
		{
			// Allows a transparent BackColor. OnPaint also copies the parent's back color on each
			// paint.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public void SetStatus(ResultInfo resultInfo)
		{
			_resultInfo = resultInfo;

			if (resultInfo != null)
			{
				String range = Localization.GetString("En50160SummaryAllIntervals"); 

				ToolTip toolTip = new ToolTip();
				toolTip.ToolTipTitle = range;
			}

			// Refresh repaints right away, so the title switches between summary and calculating
			// text without waiting.
			Refresh();
		}

		protected override void  OnPaint(PaintEventArgs e)
		{
			if (Parent != null && BackColor != Parent.BackColor)
				BackColor = Parent.BackColor;

			Int32 painterYOffset = 0;
			Single fontSize = 16.0f; // Default font size

			// For any message font other than Tahoma, the title uses 18 pixels instead of 16 and
			// is drawn one pixel higher.
			if (SystemFonts.MessageBoxFont.Name != "Tahoma")
			{
				painterYOffset = -1;
				fontSize = 18.0f;
			}

			Int32 newHeight;
			using (Font fonti = new Font(SystemFonts.MessageBoxFont.FontFamily, fontSize, FontStyle.Regular, GraphicsUnit.Pixel))
			{
				String titleText;
				String detailsText = String.Empty;
				if (_resultInfo != null)
				{
					titleText = Localization.GetString("En50160SummaryAllIntervals");
				} else
				{
					titleText = Localization.GetString("En50160ViewCalculating");
					detailsText = Localization.GetString("En50160ViewCalculatingDetails");
				}

				TextFormatFlags flags = TextFormatFlags.NoPadding;
				Size titleSize = TextRendererExtended.MeasureStringWithKerning(titleText, fonti, flags, painterYOffset);
				Rectangle drawRectangle = new Rectangle(4, 1, ClientRectangle.Width, titleSize.Height * 2);
				TextRendererExtended.DrawStringWithKerning(e.Graphics, titleText, fonti, drawRectangle, SystemColors.ControlDarkDark, flags, painterYOffset);
				drawRectangle.Offset(titleSize.Width + 2, 0);
				// The details line starts at x=5 and sits one pixel less than the title height
				// below the title's top.
				drawRectangle.X = 5;
				drawRectangle.Y = drawRectangle.Y + titleSize.Height - 1;

				using (Font fontii = new Font(SystemFonts.MessageBoxFont.FontFamily, 13.0f, FontStyle.Regular, GraphicsUnit.Pixel))
				{
					Size detailsSize = TextRendererExtended.MeasureStringWithKerning(detailsText, fontii, flags, painterYOffset);
					TextRendererExtended.DrawStringWithKerning(e.Graphics, detailsText, fontii, drawRectangle, SystemColors.ControlDarkDark, flags, 0);

					// Example: title height 19 gives Y = 1 + 19 - 1 = 19, and details height 16
					// gives a new height of 19 + 16 + 4 = 39.
					newHeight = drawRectangle.Y + detailsSize.Height + 4;
				}
			}

			// Height is assigned only when it differs from the current height.
			if (Height != newHeight)
				Height = newHeight; /* Force resize */
		}

		/// <summary>
		/// Has no members, so only whether a ResultInfo is null or not affects the display.
		/// </summary>
		public class ResultInfo
		{
		}
	}
}
