using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Small helpers shared by all parts: system information, sorting, text and drawing.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// The harmonic order of the fundamental.
        /// </summary>
        public const int FUNDAMENTAL_HARMONIC_NO = 1;

        public static string CurrentWindowsVersionWithSP => Environment.OSVersion.VersionString;

        /// <summary>
        /// Windows XP is version 5.1; other systems never count as XP or later.
        /// </summary>
        public static bool IsXpOrLater => Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(5, 1);

        public static bool IsApp64Bit => Environment.Is64BitProcess;

        public static bool IsWoW64 => !Environment.Is64BitProcess && Environment.Is64BitOperatingSystem;

        /// <summary>
        /// Puts a space before each capital that follows a small letter or digit:
        /// "NullReferenceException" gives "Null Reference Exception".
        /// </summary>
        public static string SplitIntoWords(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            var sb = new StringBuilder(text.Length + 8);
            for (int i = 0; i < text.Length; i++)
            {
                if (i > 0 && char.IsUpper(text[i]) && char.IsLetterOrDigit(text[i - 1]) && !char.IsUpper(text[i - 1]))
                    sb.Append(' ');
                sb.Append(text[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Parses the value's text as an invariant integer; text that is no integer gives 0.
        /// </summary>
        public static int ToInt32(object value)
        {
            int result;
            return value != null && int.TryParse(value.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static T Limit<T>(T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
                return min;
            if (value.CompareTo(max) > 0)
                return max;
            return value;
        }

        public static long GetMaxEnumValue(Type enumType)
        {
            return Enum.GetValues(enumType).Cast<object>().Max(v => Convert.ToInt64(v));
        }

        /// <summary>
        /// A stable sort in place; equal items keep their order.
        /// </summary>
        public static void InsertionSort<T>(IList<T> list, IComparer<T> comparer)
        {
            InsertionSort(list, comparer.Compare);
        }

        public static void InsertionSort<T>(IList<T> list, Comparison<T> comparison)
        {
            for (int i = 1; i < list.Count; i++)
            {
                T item = list[i];
                int j = i - 1;
                while (j >= 0 && comparison(list[j], item) > 0)
                {
                    list[j + 1] = list[j];
                    j--;
                }
                list[j + 1] = item;
            }
        }

        /// <summary>
        /// Drops the characters that XML 1.0 does not allow.
        /// </summary>
        public static string GetXmlSafeString(string text)
        {
            if (text == null)
                return null;
            var sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (c == '\t' || c == '\n' || c == '\r' || (c >= 0x20 && c <= 0xD7FF) || (c >= 0xE000 && c <= 0xFFFD) || char.IsSurrogate(c))
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Tries to create and delete a file in the folder.
        /// </summary>
        public static bool HasWriteAccessToFolder(string folder)
        {
            try
            {
                var probe = Path.Combine(folder, "write_" + Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllBytes(probe, new byte[0]);
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The number of units of the graphics unit in one inch, taking a pixel as 1/96 inch.
        /// </summary>
        public static float GetGraphicsUnitScale(GraphicsUnit unit)
        {
            switch (unit)
            {
                case GraphicsUnit.Inch: return 1f;
                case GraphicsUnit.Point: return 72f;
                case GraphicsUnit.Display: return 100f;
                case GraphicsUnit.Document: return 300f;
                case GraphicsUnit.Millimeter: return 25.4f;
                default: return 96f;
            }
        }

        /// <summary>
        /// The size of one screen pixel in the given unit.
        /// </summary>
        public static float Get1PixelWidth(GraphicsUnit unit)
        {
            return GetGraphicsUnitScale(unit) / 96f;
        }

        public static int MeasureDisplayStringWidth(string text, Font font)
        {
            return TextRenderer.MeasureText(text ?? string.Empty, font).Width;
        }

        public static Point GetCenteredTextLocation(Graphics graphics, Font font, string text, Rectangle bounds)
        {
            var size = graphics.MeasureString(text ?? string.Empty, font);
            return new Point(bounds.Left + (int)((bounds.Width - size.Width) / 2), bounds.Top + (int)((bounds.Height - size.Height) / 2));
        }

        /// <summary>
        /// Adds amount to each colour channel, within 0..255; a negative amount darkens.
        /// </summary>
        public static Color GetLighterColor(Color color, int amount)
        {
            return Color.FromArgb(color.A, Limit(color.R + amount, 0, 255), Limit(color.G + amount, 0, 255), Limit(color.B + amount, 0, 255));
        }

        public static Icon GetIconFromBitmap(this Bitmap bitmap)
        {
            return Icon.FromHandle(bitmap.GetHicon());
        }

        /// <summary>
        /// A colour cursor from the bitmap with its hot spot at (xHotspot, yHotspot).
        /// </summary>
        public static Cursor CreateCursor(Bitmap bitmap, int xHotspot, int yHotspot)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                IconInfo info;
                GetIconInfo(bitmap.GetHicon(), out info);
                info.IsIcon = false;
                info.XHotspot = xHotspot;
                info.YHotspot = yHotspot;
                return new Cursor(CreateIconIndirect(ref info));
            }
            using (var stream = new MemoryStream(CursorFile(bitmap, xHotspot, yHotspot)))
                return new Cursor(stream);
        }

        /// <summary>
        /// The bitmap as a .cur file: one 32-bit image, rows bottom up, then an empty AND mask.
        /// </summary>
        private static byte[] CursorFile(Bitmap bitmap, int xHotspot, int yHotspot)
        {
            int width = bitmap.Width, height = bitmap.Height;
            int maskStride = ((width + 31) / 32) * 4;
            int imageSize = 40 + width * height * 4 + maskStride * height;
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write((short)0); writer.Write((short)2); writer.Write((short)1);
                writer.Write((byte)width); writer.Write((byte)height); writer.Write((byte)0); writer.Write((byte)0);
                writer.Write((short)xHotspot); writer.Write((short)yHotspot);
                writer.Write(imageSize); writer.Write(22);
                writer.Write(40); writer.Write(width); writer.Write(height * 2); writer.Write((short)1); writer.Write((short)32);
                writer.Write(0); writer.Write(width * height * 4 + maskStride * height); writer.Write(0); writer.Write(0); writer.Write(0); writer.Write(0);
                for (int y = height - 1; y >= 0; y--)
                    for (int x = 0; x < width; x++)
                        writer.Write(bitmap.GetPixel(x, y).ToArgb());
                writer.Write(new byte[maskStride * height]);
                return stream.ToArray();
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct IconInfo
        {
            public bool IsIcon;
            public int XHotspot;
            public int YHotspot;
            public IntPtr MaskBitmap;
            public IntPtr ColorBitmap;
        }

        [DllImport("user32.dll")]
        private static extern bool GetIconInfo(IntPtr icon, out IconInfo info);

        [DllImport("user32.dll")]
        private static extern IntPtr CreateIconIndirect(ref IconInfo info);
    }
}
