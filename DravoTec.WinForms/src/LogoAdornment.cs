/*
 * Paints a chart frame's background with a logo, an optional badge, a usage notice, a product
 * message and, when there is room, a scaled preview image of the chart. Attach saves the frame's
 * current background, installs this object in its place and moves the frame's non-surface child
 * controls into a private container. Detach reverses both steps, so the two calls must be paired
 * with Attach first. IAdornment.Draw paints the saved background first and then lays out the
 * notice, sizing images by the rectangle's width and height. The site address and product name
 * come from fields of the license key text, with fixed defaults.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Data;
using System.Collections;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO.IsolatedStorage;
using DravoTec.WinForms.Adornments;
using DravoTec.WinForms;
using DravoTec.WinForms.Internal;
using DravoTec.WinForms.Internal.UI;

namespace DravoTec.WinForms
{
	/// <summary>
	/// Background adornment that draws the edition logo and the registration notice on a chart.
	/// </summary>
	internal sealed class LogoAdornment : IAdornment, IUIObject
	{
		Chart chart;
		IAmbient ambient;
		IAdornmentHost host;
		/// <summary>
		/// Background replaced by Attach; Draw paints it under the notice and Detach hands it back
		/// to the chart.
		/// </summary>
		IAdornment previousBackground;
		/// <summary>
		/// Rendered on the first Draw that needs a preview and reused afterwards, until Detach or
		/// Dispose releases it.
		/// </summary>
		Image previewImage;
		/// <summary>
		/// Static, so one lock is shared by every instance; it serializes resource image loading
		/// and drawing.
		/// </summary>
		static Mutex drawLock = new Mutex();
		Link link;
		DockableFrame frame;
		/// <summary>
		/// Created by InitializeLayout to hold the frame's child controls while the notice is
		/// shown.
		/// </summary>
		ContainerControl container;

		public LogoAdornment(Chart chart)
		{
			this.chart = chart;
			ambient = chart;
			frame = this.chart.Frame as DockableFrame;
			host = chart;
		}

		internal void Attach()
		{
			// Take over the draw of the background...
			previousBackground = frame.Background;
			frame.Background = this;
			InitializeLayout(frame);
		}

		internal void Detach()
		{
			if (previewImage != null)
			{
				previewImage.Dispose();
			}
			RestoreLayout();
			chart.SetBackground(previousBackground);
		}

		/// <summary>
		/// Children are collected into a list before Clear because the collection cannot change
		/// during enumeration. Only the first ChartSurface stays in the source, re-added after
		/// Clear; other ChartSurfaces are neither kept nor moved. All remaining controls go to the
		/// target in their original order.
		/// </summary>
		static void MoveControls(Control source, Control target)
		{
			Control.ControlCollection sourceControls = source.Controls;
			Control.ControlCollection targetControls = target.Controls;
			ChartSurface surface = null;
			ArrayList list = new ArrayList();
			foreach (Control control in sourceControls)
			{
				if (surface == null)
					surface = control as ChartSurface;
				if (!(control is ChartSurface))
					list.Add(control);
			}
			sourceControls.Clear();
			sourceControls.Add(surface);
			foreach (Control control in list)
			{
				targetControls.Add(control);
			}
		}

		/// <summary>
		/// Points the frame at the moved controls while the preview image is rendered.
		/// </summary>
		private void UseContainerControls(DockableFrame frame)
		{
			frame.Controls = container.Controls;
		}

		/// <summary>
		/// Points the frame back at its own container's controls once the preview has been
		/// rendered.
		/// </summary>
		private static void RestoreFrameControls(DockableFrame frame)
		{
			frame.Controls = frame.Container.Controls;
		}

		static void OpenUrl(string url)
		{
			Process.Start(url);
		}

		/// <summary>
		/// A Cancel result returns at once and leaves the license untouched. Otherwise the optional
		/// link is opened, and if opening it raises a SecurityException the address is formatted
		/// into the "DevStudioLink" table string and shown as a message. The license flags are then
		/// cleared, validation is marked pending and the chart is invalidated so it repaints.
		/// </summary>
		internal static void ShowRegistrationPrompt(Chart ch)
		{
			DevStudioPromptForm form = new DevStudioPromptForm(ch);
			DialogResult result = form.ShowDialog();
			if (result == DialogResult.Cancel)
				return;

			if (form.MoreInfoSelected)
			{
				string url = string.Format(CultureInfo.InvariantCulture, "http://{0}", GetWebsiteUrl(ch));
				try
				{
					OpenUrl(url);
				}
				catch (System.Security.SecurityException)
				{
					CultureInfo ci = CultureInfo.InvariantCulture;
					string tar1 = ((IAmbient)ch).GetStringFromTable("DevStudioLink");
					string vs1 = string.Format(ci, tar1, url);
					ch.ShowMessage(vs1, null);
				}
			}

			ch.License.ClearFlags();
			RuntimeLicense.ValidationPending = true;
			ch.bo();
			ch.Invalidate();
		}

		/// <summary>
		/// Each call makes a new container; RecalcLayout ignores bars so the notice gets the full
		/// layout.
		/// </summary>
		internal void InitializeLayout(DockableFrame fr)
		{
			// Retarget our controls to map on the modified layout
			container = new ContainerControl();
			MoveControls(fr.Container, container);
			fr.Controls = container.Controls;
			fr.RecalcLayout(null, LayoutFlag.FullLayout | LayoutFlag.IgnoreBars);
		}

		/// <summary>
		/// Controls go back to the frame's container before the temporary container is disposed.
		/// </summary>
		internal void RestoreLayout()
		{
			MoveControls(container, frame.Container);
			container.Dispose();
			// Restore the user's controls
			frame.Controls = frame.Controls;
			frame.RecalcLayout(null, LayoutFlag.FullLayout);
		}

		#region IAdornment members
		/// <summary>
		/// These members are intentionally inert: no layout, zero offset, color ignored, and only
		/// the extended Draw below paints.
		/// </summary>
		void IAdornment.RecalcLayout(AdornmentItem item, ref Rectangle rcItem, ref Rectangle rcText, int percent)
		{
		}

		void IAdornment.GetInternalOffset(IAdornment slave, DockArea da, out int x, out int y)
		{
			x = 0;
			y = 0;
		}

		AdornmentFlags IAdornment.Flags
		{
			get { return AdornmentFlags.None; }
		}

		IAdornmentHost IAdornment.Host
		{
			get
			{
				return host;
			}
			set
			{
				host = value;
			}
		}

		Color IAdornment.Color
		{
			get
			{
				return Color.Empty;
			}
			
			set
			{

			}
		}

		void IAdornment.Draw(System.Drawing.Graphics g, Rectangle r, Color c)
		{

		}
		#endregion

		/// <summary>
		/// A null name returns null so callers can skip an image by passing null; ".png" is
		/// appended to the resource name.
		/// </summary>
		static Image LoadImage(string res)
		{
			if (res == null)
				return null;
			return (Image)Chart.GetResource(res + ".png", true);
		}

		#region IAdornment2 members
		AdornmentFlags IAdornment.Draw(AdornmentItem item, IGraphicsEx gx, ref Rectangle rc, ref AdornmentInfo ai, ref PaintInfo pi)
		{
			Point ptOffset = new Point(0, 0);
			Color clrBack = ai.clrBack;
			bool drawLogo = true;
			Rectangle rcScreen = rc, rcText = rc;

			// Paint the back with the adornment's color
			SolidBrush clr = new SolidBrush(clrBack);
			gx.CurrentObject = this;
			gx.FillRectangle(clr, rc);
			gx.CurrentObject = null;
			clr.Dispose();

			// Control painting replaces the rectangle with the control's scaled rectangle. Print
			// preview offsets by the frame origin relative to rc, and plain printing by the
			// control's left and top. Either print mode clears drawLogo, so printing paints only
			// backgrounds. Screen painting takes the chart's BackColor for choosing the text
			// color.
			if ((pi.paintBar & PaintBar.Control) != 0)
			{
				rc = rcText = (Rectangle)ambient.ScaleInfo.m_rcControl;
			}
			else if ((pi.paintBar & PaintBar.Print) != 0)
			{
				if ((pi.paintBar & PaintBar.PrintPreview) != 0)
				{
					ptOffset.X = frame.Origin.X - rc.Left;
					ptOffset.Y = frame.Origin.Y - rc.Top;
				}
				else
				{
					ptOffset.X = ambient.ScaleInfo.m_rcControl.left;
					ptOffset.Y = ambient.ScaleInfo.m_rcControl.top;
				}
				drawLogo = false;
			}
			else
			{
				clrBack = chart.BackColor;
			}

			Point ptBadge = new Point(0, 0), ptLogo = new Point(0, 0);
			string logoRes = "LogoSmall", badgeRes = null;
			int msgFontSize = 8, useFontSize;

			// A white background has brightness 1.0, so the text is black; a dark background gives
			// white.
			Color clrText = clrBack.GetBrightness() > 0.5 ? Color.Black : Color.White;

			// Compute message strings
			CultureInfo ci = CultureInfo.InvariantCulture;
			string stFormat = ambient.GetStringFromTable("DevStudioMsg");
			string stMsg = string.Format(ci, stFormat, GetProductName(chart));
			string stUse = ambient.GetStringFromTable("DevStudioUse");

			int msgHeight = MeasureTextHeight(gx, msgFontSize, stMsg, rc);
			ptLogo.Y = rc.Top + 10 + ptOffset.Y;
			int logoHeight = 54;

			// At widths of 600 or more the large badge and 14pt are used, at 200 to 599 the small
			// badge and 12pt, and below 200 no badge, the tall logo (82) and 10pt. For example, a
			// width of 450 selects the small badge at 12pt.
			if (rc.Width >= 200)
			{
				if (rc.Width >= 600)
				{
					badgeRes = "DevStudio";
					useFontSize = 14;
				}
				else
				{
					badgeRes = "DevStudioSmall";
					useFontSize = 12;
				}
			}
			else
			{
				logoRes = "Logo";
				logoHeight = 82;
				useFontSize = 10;
			}

			int useHeight = MeasureTextHeight(gx, useFontSize, stUse, rc);
			int yUse = ptLogo.Y + logoHeight;
			int yBottom = yUse + useHeight;

			// Example: width 150 selects the tall logo, so yUse is 10+82=92; with a 16 pixel usage
			// line yBottom is 108, which exceeds a height of 100. The small logo at the top then
			// gives yBottom 54+16=70, which fits. If even that fails, the logo is dropped
			// entirely.
			if (rc.Height < yBottom)
			{
				// Not enough room: use the small logo at the top and drop the badge
				logoRes = "LogoSmall";
				logoHeight = 54;
				ptLogo.Y = rc.Top + ptOffset.Y;
				yUse = ptLogo.Y + logoHeight;
				yBottom = yUse + useHeight;
				if (rc.Height < yBottom)
				{
					logoRes = null;
					logoHeight = 0;
					yUse = ptLogo.Y;
					yBottom = yUse + useHeight;
				}
				badgeRes = null;
			}

			ImageAttributes ia = null;
			drawLock.WaitOne();
			Image imgLogo = LoadImage(logoRes);
			Image imgBadge = LoadImage(badgeRes);
			int logoWidth = imgLogo != null ? imgLogo.Width : 0;
			Size badgeSize = imgBadge != null ? imgBadge.Size : Size.Empty;
			drawLock.ReleaseMutex();

			// Without a badge only the logo is centered. With a badge, the logo and badge are
			// centered as one block, and the badge is centered vertically on the logo.
			if (imgBadge == null)
			{
				ptLogo.X = (rc.Left + rc.Right - logoWidth) / 2;
			}
			else
			{
				// Getting the badge to have the text color
				ia = new ImageAttributes();
				// The identity color matrix leaves a white badge unchanged. Black text scales R, G
				// and B to zero and leaves alpha untouched, so the badge is drawn in the text
				// color.
				if (clrText != Color.White)
				{
					ColorMatrix cm = new ColorMatrix();
					cm.Matrix00 = clrText.R / 255f;
					cm.Matrix11 = clrText.G / 255f;
					cm.Matrix22 = clrText.B / 255f;
					ia.SetColorMatrix(cm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
				}

				// Example: logo 60 and badge 200 make a block 260 wide; in a 600 wide rectangle
				// the logo starts 170 pixels from the left.
				int width = logoWidth + badgeSize.Width;
				ptLogo.X = rc.Left + (rc.Width - width) / 2 + ptOffset.X;
				ptBadge.X = ptLogo.X + logoWidth;
				ptBadge.Y = ptLogo.Y + (logoHeight - badgeSize.Height) / 2;
			}

			// The saved background is drawn clipped to the original rectangle, beneath everything
			// else.
			gx.Graphics.SetClip(rcScreen);
			previousBackground.Draw(gx.Graphics, rcScreen, Color.Empty);

			if (drawLogo)
			{
				// A zero font size makes DrawText skip the message when it does not fit.
				if (rc.Height < yBottom + msgHeight)
				{
					msgHeight = 0;
					msgFontSize = 0;
				}

				// Room for a preview of the chart below the logo
				Size previewSize = Size.Empty;
				// The preview is as wide as the logo-plus-badge block at a 5:3 ratio, so a 260
				// wide block gives 156 high. If the space is short but over 80, the height becomes
				// space-10: a space of 120 gives 110 by 183. Any smaller space drops the preview.
				if (imgBadge != null && rc.Width > 200)
				{
					previewSize.Width = logoWidth + badgeSize.Width;
					previewSize.Height = previewSize.Width * 3 / 5;
					int space = rc.Height - (yBottom + msgHeight);
					if (space - previewSize.Height < 0)
					{
						if (space > 80)
						{
							previewSize.Height = space - 10;
							previewSize.Width = previewSize.Height * 5 / 3;
						}
						else
							previewSize = Size.Empty;
					}

					// Half the leftover space shifts the logo, badge and text down, centering the
					// block vertically.
					if (!previewSize.IsEmpty)
					{
						// Center the whole block vertically
						space -= previewSize.Height;
						space /= 2;
						ptLogo.Y += space;
						ptBadge.Y += space;
						yUse += space;
						yBottom += space;
					}
				}

				drawLock.WaitOne();
				if (imgLogo != null)
					gx.DrawImage(imgLogo, ptLogo.X, ptLogo.Y);
				if (imgBadge != null)
				{
					Rectangle rcBadge = new Rectangle(ptBadge, badgeSize);
					gx.DrawImage(imgBadge, rcBadge, 0, 0, badgeSize.Width, badgeSize.Height, System.Drawing.GraphicsUnit.Pixel, ia);
					ia.Dispose();
				}
				drawLock.ReleaseMutex();

				if (!previewSize.IsEmpty)
				{
					IAdornment oldBorder = null;
					Color oldBackColor = Color.Empty;
					bool restoreFrame = false;

					// Rendering needs the background, border and control swap removed first, and
					// each one is put back in the restoreFrame block. The export is attempted at
					// four times the preview size. If that raises a SecurityException, a second
					// call is made at twice the size.
					if (previewImage == null)
					{
						restoreFrame = true;
						oldBorder = frame.Border;
						// The back color is saved, and later restored, only when
						// ShouldSerializeBackColor reports it.
						if (chart.ShouldSerializeBackColor())
							oldBackColor = chart.BackColor;

						frame.Background = null;
						frame.Border = null;
						UseContainerControls(frame);
						chart.License.ClearFlags();
						try
						{
							chart.IgnoreBackground = true;
							chart.ExportImageSize = new Size(previewSize.Width * 4, previewSize.Height * 4);
							previewImage = chart.b((Stream)null);
						}
						catch (System.Security.SecurityException)
						{
							chart.ExportImageSize = new Size(previewSize.Width * 2, previewSize.Height * 2);
							previewImage = chart.a((Stream)null);
						}
						chart.IgnoreBackground = false;
						chart.License.MarkValid();
					}

					// The preview is centered under the logo block, starting at yBottom.
					int x = ptLogo.X + (logoWidth + badgeSize.Width - previewSize.Width) / 2;
					Rectangle rcPreview = new Rectangle(x, yBottom, previewSize.Width, previewSize.Height);
					gx.DrawImage(previewImage, (RectangleF)rcPreview);

					if (restoreFrame)
					{
						frame.Background = this;
						frame.Border = oldBorder;
						RestoreFrameControls(frame);
						if (!oldBackColor.IsEmpty)
							chart.BackColor = oldBackColor;
						chart.ExportImageSize = Size.Empty;
						frame.RecalcLayout(null, LayoutFlag.FullLayout | LayoutFlag.NoVisible);
					}
				}

				// The usage text sits at yUse; passing -1 anchors the message to the bottom of
				// rcText.
				DrawText(gx, rcText, yUse, useFontSize, stUse, clrText);
				DrawText(gx, rcText, -1, msgFontSize, stMsg, clrText);
			}
			
			gx.Graphics.ResetClip();
			return AdornmentFlags.ImmediatePaint;
		}
		#endregion

		void IDisposable.Dispose()
		{
			if (previewImage != null)
			{
				previewImage.Dispose();
				previewImage = null;
			}
			// The preview is nulled so that a later Draw renders it again rather than using a
			// disposed image.
			PersistenceHelper.DisposeObject(container);
		}

		HitType IHitTestElement.HitType
		{
			get { return HitType.DravoTecDevStudio; }
		}

		object IHitTestElement.ContextData
		{
			get
			{
				return null;
			}
		}

		int IUIObject.GetCommandMenu()
		{
			return -1;
		}

		void IUIObject.OnCommandEvent(object sender, CommandsEventArgs args, ref bool handled)
		{
		}

		/// <summary>
		/// Only LinkInfo yields a value; the link is built once from the license's DSU field and
		/// cached.
		/// </summary>
		object IUIObject.GetValue(UIValue which)
		{
			switch (which)
			{
				case UIValue.LinkInfo:
					if (link == null)
					{
						link = new Link();
						link.Url = "http://" + GetWebsiteUrl(chart);
					}
					return link;
				default:
					break;
			}
			return null;
		}

		bool IUIObject.MouseTrack(int x, int y)
		{
			return false;
		}

		string IUIObject.GetString(UIString which)
		{
			return null;
		}

		/// <summary>
		/// The key text holds "tag=value" pairs separated by ';'. Example: for "DSN=Foo;DSU=bar"
		/// and tag DSU, "DSU=" is found at 8, the value starts at 12 and, with no later ';', runs
		/// to the end, giving "bar". A null key or a missing tag returns the default.
		/// </summary>
		static string GetLicenseField(Chart ch, string tag, string def)
		{
			string str = ch.License.GetKeyText();
			string st = string.Format(CultureInfo.InvariantCulture, "{0}=", tag);
			int sz = st.Length;
			int index = str == null ? -1 : str.IndexOf(st);
			if (index == -1)
				return def;

			index += sz;
			int index2 = str.IndexOf(';', index);
			if (index2 == -1)
				index2 = str.Length;
			return str.Substring(index, index2 - index);
		}

		internal static string GetWebsiteUrl(Chart ch)
		{
			return GetLicenseField(ch, "DSU", "www.vendor.example/upgradedevstudio/");
		}

		internal static string GetProductName(Chart ch)
		{
			return GetLicenseField(ch, "DSN", "Example Vendor");
		}

		/// <summary>
		/// A zero size returns 0, as DrawText skips the text too. A null string measures one font
		/// line; otherwise the text is wrapped to the rectangle's width. The height is truncated to
		/// int.
		/// </summary>
		static int MeasureTextHeight(IGraphicsEx gx, int emSize, string s, Rectangle rcText)
		{
			Font font;
			int y;

			if (emSize == 0)
				return 0;

			font = new Font("Verdana", emSize);
			if (s == null)
			{
				y = (int)font.GetHeight(gx.Graphics);
			}
			else
			{
				SizeF sz = gx.Graphics.MeasureString(s, font, rcText.Width);
				y = (int)sz.Height;
			}
			font.Dispose();

			return y;
		}

		#region Drawing functions
		/// <summary>
		/// Text is centered by default. With y of 0 or more its top is placed at y, and a line
		/// wider than the rectangle switches to left alignment. A negative y aligns the text to the
		/// bottom of the rectangle instead.
		/// </summary>
		internal static void DrawText(IGraphicsEx gx, Rectangle rcText, int y, int emSize, string s, Color clr)
		{
			if (emSize == 0)
				return;

			Font font = new Font("Verdana", emSize);
			Brush br = new SolidBrush(clr);
			StringFormat sf = new StringFormat();

			SizeF sz = gx.MeasureString(s, font);
			Size size = sz.ToSize();
			sf.Alignment = StringAlignment.Center;

			if (y >= 0)
			{
				rcText.Y = y;
				if (size.Width > rcText.Width)
					sf.Alignment = StringAlignment.Near;
			}
			else
			{
				sf.LineAlignment = StringAlignment.Far;
			}

			gx.DrawString(s, font, br, rcText, sf);
			sf.Dispose();
			br.Dispose();
			font.Dispose();
		}
		
		#endregion
	}
}
