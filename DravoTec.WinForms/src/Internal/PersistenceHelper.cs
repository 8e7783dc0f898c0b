// Shared helpers of the chart library: persistence of flag bits, geometry, colours, pens, fonts and disposal.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DravoTec.WinForms.Internal
{
	/// <summary>The layer of the chart that a scroll moves.</summary>
	public enum PaintLayer
	{
		ChartArea = 0,
		Client = 1,
	}

	/// <summary>How an image is drawn into a rectangle.</summary>
	public enum ImageMode
	{
		e = 0,
		Stretch = 1,
	}

	/// <summary>Helpers shared by the chart's classes.</summary>
	public static class PersistenceHelper
	{
		/// <summary>The image modes, as the painter names them.</summary>
		public static class de
		{
			public const ImageMode e = ImageMode.e;
		}

		// ---- persistence of single bits as named boolean values ----

		/// <summary>
		/// Reads or writes one bit of bits as a boolean named name. With positive false the bit
		/// stores the opposite of the value (a Hide bit persisted as Visible).
		/// </summary>
		public static uint SerializeFlag(IPersistBase persist, string name, uint bits, uint mask, bool defaultValue, bool positive)
		{
			bool value = ((bits & mask) != 0) == positive;
			bool saving = (persist.Flags & PersFlags.Write) != 0;
			persist.Serialize(name, ref value, defaultValue);
			if (saving)
				return bits;
			if (value == positive)
				return bits | mask;
			return bits & ~mask;
		}

		// ---- numbers ----

		public static void Swap<T>(ref T a, ref T b)
		{
			T t = a;
			a = b;
			b = t;
		}

		/// <summary>value * numerator / denominator, rounded, without overflow.</summary>
		public static int MulDiv(int value, int numerator, int denominator)
		{
			if (denominator == 0)
				return 0;
			return (int)Math.Round((long)value * numerator / (double)denominator);
		}

		public static int Clamp(int value, int min, int max)
		{
			if (min > max)
				Swap(ref min, ref max);
			return Math.Max(min, Math.Min(max, value));
		}

		public static double Clamp(double value, double min, double max)
		{
			if (min > max)
				Swap(ref min, ref max);
			return Math.Max(min, Math.Min(max, value));
		}

		public static void SortMinMax(ref double min, ref double max)
		{
			if (min > max)
				Swap(ref min, ref max);
		}

		public static void CorrectMinMax(ref double min, ref double max)
		{
			SortMinMax(ref min, ref max);
		}

		public static void OrderAngles(ref double angle0, ref double angle1)
		{
			if (angle0 > angle1)
				Swap(ref angle0, ref angle1);
		}

		public static int Normalize(int value)
		{
			return Math.Max(value, 1);
		}

		public static double Log(double value, double logBase)
		{
			return Math.Log(value) / Math.Log(logBase);
		}

		/// <summary>The depth of a 3D chart as a percentage of its size.</summary>
		public static int ComputeOptimalDepth(int percent, int width, int height)
		{
			return MulDiv(Math.Min(width, height), percent, 1000);
		}

		public static bool IsNullOrEmpty(string text)
		{
			return string.IsNullOrEmpty(text);
		}

		// ---- dates ----

		public static double DateToDouble(DateTime date)
		{
			return date.ToOADate();
		}

		public static DateTime ToDateTime(double value)
		{
			return DateTime.FromOADate(value);
		}

		// ---- rectangles ----

		public static void Transpose(ref Size s)
		{
			s = new Size(s.Height, s.Width);
		}

		public static void Transpose(ref Rectangle r)
		{
			r = new Rectangle(r.X + (r.Width - r.Height) / 2, r.Y + (r.Height - r.Width) / 2, r.Height, r.Width);
		}

		public static void Assign(out Rectangle target, ref Rectangle source)
		{
			target = source;
		}

		/// <summary>Takes size from the margins of r that flags names (1 left, 2 top, 4 right, 8 bottom).</summary>
		public static void Reserve(ref Rectangle r, RepaintFlags flags, int size)
		{
			if ((flags & RepaintFlags.LeftMargin) != 0) { r.X += size; r.Width -= size; }
			if ((flags & RepaintFlags.TopMargin) != 0) { r.Y += size; r.Height -= size; }
			if ((flags & RepaintFlags.RightMargin) != 0) r.Width -= size;
			if ((flags & RepaintFlags.BottomMargin) != 0) r.Height -= size;
		}

		/// <summary>Takes an axis' thickness from the margins of r that flags names.</summary>
		public static void Combine(ref Rectangle r, RepaintFlags flags, int size)
		{
			Reserve(ref r, flags & RepaintFlags.Margin, size);
		}

		/// <summary>Takes an axis' size from the margins of r that flags names.</summary>
		public static void Combine(ref Rectangle r, RepaintFlags flags, Size size)
		{
			if ((flags & (RepaintFlags.LeftMargin | RepaintFlags.RightMargin)) != 0)
				Reserve(ref r, flags & (RepaintFlags.LeftMargin | RepaintFlags.RightMargin), size.Width);
			if ((flags & (RepaintFlags.TopMargin | RepaintFlags.BottomMargin)) != 0)
				Reserve(ref r, flags & (RepaintFlags.TopMargin | RepaintFlags.BottomMargin), size.Height);
		}

		/// <summary>
		/// The rectangle of the next text of size size inside r, aligned as given; r loses the
		/// room taken, from the side the text sits on.
		/// </summary>
		public static Rectangle NextRect(ref Rectangle r, ref Size size, StringAlignment hAlign, StringAlignment vAlign, bool vertical, bool fromFar)
		{
			int x = hAlign == StringAlignment.Near ? r.X : hAlign == StringAlignment.Center ? r.X + (r.Width - size.Width) / 2 : r.Right - size.Width;
			int y = vAlign == StringAlignment.Near ? r.Y : vAlign == StringAlignment.Center ? r.Y + (r.Height - size.Height) / 2 : r.Bottom - size.Height;
			Rectangle result = new Rectangle(x, y, size.Width, size.Height);
			if (vertical)
			{
				if (fromFar) r.Height -= size.Height;
				else { r.Y += size.Height; r.Height -= size.Height; }
			}
			else
			{
				if (fromFar) r.Width -= size.Width;
				else { r.X += size.Width; r.Width -= size.Width; }
			}
			return result;
		}

		/// <summary>The four margins between the outer rectangle r and the inner rInner, left, top, right, bottom.</summary>
		public static Rectangle[] GetTitleRectangles(ref Rectangle r, ref Rectangle rInner, int gap)
		{
			// The four margins span the inner area's side only (a title that ignores the room of the
			// axes beside it stays over the plot); the fifth is the whole area, which the other titles
			// align with.
			Rectangle[] rects = new Rectangle[5];
			rects[0] = Rectangle.FromLTRB(r.Left, rInner.Top, rInner.Left - gap, rInner.Bottom);
			rects[1] = Rectangle.FromLTRB(rInner.Left, r.Top, rInner.Right, rInner.Top - gap);
			rects[2] = Rectangle.FromLTRB(rInner.Right + gap, rInner.Top, r.Right, rInner.Bottom);
			rects[3] = Rectangle.FromLTRB(rInner.Left, rInner.Bottom + gap, rInner.Right, r.Bottom);
			rects[4] = r;
			return rects;
		}

		public static void GetCenterAndRadius(ref Rectangle rc, out int centerX, out int centerY, out int radiusX, out int radiusY, bool circular)
		{
			centerX = rc.X + rc.Width / 2;
			centerY = rc.Y + rc.Height / 2;
			radiusX = rc.Width / 2;
			radiusY = rc.Height / 2;
			if (circular)
				radiusX = radiusY = Math.Min(radiusX, radiusY);
		}

		public static bool IsVertical(DockArea dock)
		{
			return dock == DockArea.Left || dock == DockArea.Right;
		}

		public static bool IsVerticalDock(DockArea dock)
		{
			return IsVertical(dock);
		}

		public static bool IsHorizontalDock(DockArea dock)
		{
			return !IsVertical(dock);
		}

		// ---- colours ----

		public static Color a(int alpha, int red, int green, int blue)
		{
			return Color.FromArgb(Math.Max(0, Math.Min(255, alpha)), red, green, blue);
		}

		public static Color MakeColor(int alpha, Color color)
		{
			return Color.FromArgb(Math.Max(0, Math.Min(255, alpha)), color);
		}

		public static Color MakeColor(int alpha, int red, int green, int blue)
		{
			return a(alpha, red, green, blue);
		}

		public static Color ApplyAlpha(int alpha, Color color)
		{
			return MakeColor(alpha, color);
		}

		public static Color Blend(int alpha, Color color)
		{
			return MakeColor(alpha, color);
		}

		private static Color Mix(Color c1, Color c2, double f)
		{
			return Color.FromArgb(c1.A,
				(int)(c1.R + (c2.R - c1.R) * f),
				(int)(c1.G + (c2.G - c1.G) * f),
				(int)(c1.B + (c2.B - c1.B) * f));
		}

		public static Color HueLevel(int level, Color color)
		{
			return Mix(color, Color.White, (255 - level) / 255.0);
		}

		public static void GetShadeColors(Color color, out Color light, out Color medium, out Color dark, out Color bright)
		{
			light = Mix(color, Color.White, 0.5);
			medium = Mix(color, Color.Black, 0.2);
			dark = Mix(color, Color.Black, 0.5);
			bright = Mix(color, Color.White, 0.8);
		}

		public static void GetShadowColors(Color color, out Color shadow, out Color shine)
		{
			shadow = Mix(color, Color.Black, 0.4);
			shine = Mix(color, Color.White, 0.4);
		}

		public static void GetEdgeColors(Color color, out Color light, out Color dark)
		{
			light = Mix(color, Color.White, 0.5);
			dark = Mix(color, Color.Black, 0.35);
		}

		/// <summary>The border colour of a fill of the given colour drawn with effect.</summary>
		public static Color GetEffectColor(BorderEffect effect, Color color)
		{
			switch (effect)
			{
				case BorderEffect.None: return color;
				case BorderEffect.Light: return Mix(color, Color.White, 0.5);
				case BorderEffect.Opposite: return Color.FromArgb(color.A, 255 - color.R, 255 - color.G, 255 - color.B);
				default: return Mix(color, Color.Black, 0.5);
			}
		}

		public static Color BuildBorderColor(BorderEffect effect, Color color)
		{
			return GetEffectColor(effect, color);
		}

		public static Color FadeColor(BorderEffect effect, Color color)
		{
			return GetEffectColor(effect, color);
		}

		public static bool IsWindowsXP()
		{
			OperatingSystem os = Environment.OSVersion;
			return os.Platform == PlatformID.Win32NT && os.Version >= new Version(5, 1);
		}

		/// <summary>Parses a colour name, an #RRGGBB value or "a,r,g,b".</summary>
		public static Color ParseColor(string text)
		{
			text = text.Trim();
			if (text.Length == 0)
				return Color.Empty;
			if (text[0] == '#')
				return Color.FromArgb(unchecked((int)(0xFF000000 | uint.Parse(text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture))));
			if (text.IndexOf(',') >= 0)
			{
				string[] parts = text.Split(',');
				int[] v = new int[parts.Length];
				for (int i = 0; i < parts.Length; i++)
					v[i] = int.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
				return parts.Length == 4 ? Color.FromArgb(v[0], v[1], v[2], v[3]) : Color.FromArgb(v[0], v[1], v[2]);
			}
			return Color.FromName(text);
		}

		public static Color ParseStringToColor(string text)
		{
			return ParseColor(text);
		}

		public static Point ParseStringToPoint(string text)
		{
			string[] parts = text.Split(',');
			return new Point(int.Parse(parts[0].Trim(), CultureInfo.InvariantCulture), int.Parse(parts[1].Trim(), CultureInfo.InvariantCulture));
		}

		public static bool ParseStringToBoolean(string text, out bool value)
		{
			text = text.Trim();
			if (text == "1") { value = true; return true; }
			if (text == "0") { value = false; return true; }
			return bool.TryParse(text, out value);
		}

		public static string FormatText(CultureInfo culture, string text, GetInfoStringFlag flags)
		{
			return text;
		}

		// ---- pens, brushes, fonts ----

		public static Pen CreatePen(Color color, float width)
		{
			return new Pen(color, width);
		}

		public static Pen CreatePen(Brush brush)
		{
			return new Pen(brush);
		}

		public static Pen CreatePen(Color color)
		{
			return new Pen(color);
		}

		public static Pen MakePen(Color color, short width)
		{
			return color.IsEmpty || width <= 0 ? null : new Pen(color, width);
		}

		public static Pen ClonePen(Pen pen)
		{
			return pen == null ? null : (Pen)pen.Clone();
		}

		public static Pen CreatePenFromBrush(Brush brush)
		{
			return new Pen(brush);
		}

		public static Pen CreateBorderPen(Pen pen, Color color, BorderEffect effect)
		{
			Pen result = (Pen)pen.Clone();
			result.Color = GetEffectColor(effect, color);
			return result;
		}

		/// <summary>True when the pen draws a solid line.</summary>
		public static bool IsSolid(Pen pen)
		{
			return pen != null && pen.DashStyle == DashStyle.Solid;
		}

		public static Font GetStockFont()
		{
			return new Font(Control.DefaultFont.FontFamily, 8.25f);
		}

		/// <summary>Lets the user pick a font; changed tells whether one was picked.</summary>
		public static Font EditFont(Font font, ref bool changed)
		{
			using (FontDialog dialog = new FontDialog())
			{
				dialog.Font = font;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					changed = true;
					return dialog.Font;
				}
			}
			return font;
		}

		public static Font SetFont(Font font, ref bool changed)
		{
			return EditFont(font, ref changed);
		}

		public static Font PresentDialogToChange(Font font, ref bool changed)
		{
			return EditFont(font, ref changed);
		}

		public static void DisposeFont(ref Font font, bool owned)
		{
			if (font != null && owned)
				font.Dispose();
			font = null;
		}

		public static void Dispose(ref Font font, bool owned)
		{
			DisposeFont(ref font, owned);
		}

		public static void ResetMember(ref Font font, bool owned)
		{
			DisposeFont(ref font, owned);
		}

		// ---- disposal ----

		public static void DisposeObject(object obj)
		{
			IDisposable disposable = obj as IDisposable;
			if (disposable != null)
				disposable.Dispose();
		}

		public static void Release(object obj)
		{
			DisposeObject(obj);
		}

		public static void DisposeCollection(IEnumerable items)
		{
			if (items == null)
				return;
			foreach (object item in items)
				DisposeObject(item);
		}

		// ---- graphics ----

		public static IGraphicsEx CreateGraphics(Control control)
		{
			return new GraphicsEx(control.CreateGraphics(), true);
		}

		/// <summary>Scrolls the painted layer of a control by dx, dy inside rect.</summary>
		public static void ScrollLayer(Control control, int dx, int dy, Rectangle rect, PaintLayer layer)
		{
			rect.Offset(dx, dy);
			control.Invalidate(rect);
		}

		/// <summary>Fills rect with the background adornment, or with color when there is none.</summary>
		public static void Fill(ref PaintInfo paint, ref Rectangle rect, IAdornment background, Color color)
		{
			if (background != null)
			{
				paint.adornmentInfo.clrBack = color;
				background.Draw(AdornmentItem.Full, paint.gx, ref rect, ref paint.adornmentInfo, ref paint);
				return;
			}
			using (SolidBrush brush = new SolidBrush(color))
				paint.gx.FillRectangle(brush, rect);
		}

		public static void DrawPaneBackground(IGraphicsEx gx, ref Rectangle rect, IAdornment background, Color color)
		{
			PaintInfo paint = new PaintInfo();
			paint.gx = gx;
			paint.r = rect;
			Fill(ref paint, ref rect, background, color);
		}

		/// <summary>Draws image with the given opacity over rect, centred.</summary>
		public static void a(IGraphicsEx gx, ref Rectangle rect, Image image, ImageMode mode, Color back, float opacity)
		{
			ColorMatrix matrix = new ColorMatrix();
			matrix.Matrix33 = opacity;
			using (ImageAttributes attributes = new ImageAttributes())
			{
				attributes.SetColorMatrix(matrix);
				Rectangle target = mode == ImageMode.Stretch ? rect :
					new Rectangle(rect.X + (rect.Width - image.Width) / 2, rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height);
				gx.Graphics.DrawImage(image, target, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			}
		}

		/// <summary>Draws a drop-down frame and returns the rectangle left for its content.</summary>
		public static Rectangle DrawDropDownFrame(Graphics graphics, Rectangle rect, bool enabled)
		{
			ControlPaint.DrawBorder3D(graphics, rect, Border3DStyle.Sunken);
			Rectangle inner = rect;
			inner.Inflate(-2, -2);
			int button = SystemInformation.VerticalScrollBarWidth;
			ControlPaint.DrawComboButton(graphics, new Rectangle(inner.Right - button, inner.Y, button, inner.Height),
				enabled ? ButtonState.Normal : ButtonState.Inactive);
			inner.Width -= button;
			return inner;
		}

		/// <summary>Draws the colours of a palette as a row of swatches.</summary>
		public static void DrawColorPalette(Graphics graphics, Rectangle bounds, string paletteName, bool selected)
		{
			graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, bounds);
			Palette palette = new Palette(paletteName);
			int count = 8;
			int w = Math.Max(1, (bounds.Width - 4) / count);
			for (int i = 0; i < count; i++)
			{
				using (SolidBrush brush = new SolidBrush(palette.GetSeriesColor(i)))
					graphics.FillRectangle(brush, bounds.X + 2 + i * w, bounds.Y + 2, w - 1, bounds.Height - 4);
			}
		}

		// ---- owner-draw arguments ----

		public static DrawItemCmdEventArgs CreateDrawItemArgs(DrawItemEventArgs e, Font font, int commandIndex)
		{
			DrawItemCmdState state = DrawItemCmdState.Default;
			if ((e.State & DrawItemState.Selected) != 0) state |= DrawItemCmdState.Selected;
			if ((e.State & DrawItemState.Disabled) != 0) state |= DrawItemCmdState.Disabled;
			if ((e.State & DrawItemState.ComboBoxEdit) != 0) state |= DrawItemCmdState.ComboBoxEdit;
			return new DrawItemCmdEventArgs(e.Graphics, font ?? e.Font, e.Bounds, commandIndex, state, e.Index, 0);
		}

		public static MeasureItemCmdEventArgs CreateMeasureItemArgs(MeasureItemEventArgs e, Font font, int commandIndex, int index)
		{
			return new MeasureItemCmdEventArgs(e.Graphics, font, commandIndex, index);
		}

		// ---- mouse ----

		/// <summary>True when the click asks for the credits (control and shift held).</summary>
		public static bool IsCreditClick(MouseEventArgs e)
		{
			return (Control.ModifierKeys & (Keys.Control | Keys.Shift)) == (Keys.Control | Keys.Shift);
		}

		/// <summary>The click count of a mouse event.</summary>
		public static int GetClicks(MouseEventArgs e)
		{
			return e.Clicks;
		}

		// ---- resources and version ----

		public static object GetResource(ResourceSet set, string name, bool throwOnMissing)
		{
			object value = set.GetObject(name);
			if (value == null && throwOnMissing)
				throw new MissingManifestResourceException(name);
			return value;
		}

		public static object GetResource(ResourceReader reader, string name, bool throwOnMissing)
		{
			IDictionaryEnumerator en = reader.GetEnumerator();
			while (en.MoveNext())
			{
				if ((string)en.Key == name)
					return en.Value;
			}
			if (throwOnMissing)
				throw new MissingManifestResourceException(name);
			return null;
		}

		public static Version a()
		{
			return typeof(Chart).Assembly.GetName().Version;
		}

		// ---- combos ----

		public static void EnumToCombo(ComboBox combo, Type enumType)
		{
			combo.Items.Clear();
			foreach (object value in Enum.GetValues(enumType))
				combo.Items.Add(value);
		}

		[DllImport("user32.dll")]
		private static extern bool OpenClipboard(IntPtr hWndNewOwner);
		[DllImport("user32.dll")]
		private static extern bool EmptyClipboard();
		[DllImport("user32.dll")]
		private static extern IntPtr SetClipboardData(uint uFormat, IntPtr hMem);
		[DllImport("user32.dll")]
		private static extern bool CloseClipboard();

		/// <summary>Puts a native handle (such as an enhanced metafile, format 14) on the clipboard.</summary>
		public static void SetClipboardData(Control owner, int format, IntPtr handle)
		{
			if (OpenClipboard(owner.Handle))
			{
				EmptyClipboard();
				SetClipboardData((uint)format, handle);
				CloseClipboard();
			}
		}
	}
}
