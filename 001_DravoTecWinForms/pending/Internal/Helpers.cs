// Small helpers of the galleries and the data readers.
using System;
using System.Drawing;
using System.Globalization;

namespace DravoTec.WinForms.Internal
{
	/// <summary>Helpers of the gallery types.</summary>
	internal static class GalleryHelpers
	{
		/// <summary>The depth offset of a series inside its slot when series share the depth.</summary>
		public static int GetSeriesDepthOffset(int depth, int series, int seriesCount)
		{
			if (seriesCount <= 0)
				return 0;
			return PersistenceHelper.MulDiv(depth, series % seriesCount, seriesCount);
		}

		/// <summary>The colour shaded towards black by factor (0 gives the half-dark shade).</summary>
		public static Color GetShadedColor(Color color, float factor)
		{
			float keep = 0.5f + 0.5f * Math.Max(0f, Math.Min(1f, factor));
			return Color.FromArgb(color.A, (int)(color.R * keep), (int)(color.G * keep), (int)(color.B * keep));
		}
	}

	/// <summary>Helpers of date values and measuring.</summary>
	internal static class OleDateConverter
	{
		/// <summary>Reads a date written in format (or in any form of the culture when format is empty).</summary>
		public static bool TryParse(string text, string format, CultureInfo culture, out DateTime date)
		{
			if (!string.IsNullOrEmpty(format))
				return DateTime.TryParseExact(text, format, culture, DateTimeStyles.AllowWhiteSpaces, out date);
			return DateTime.TryParse(text, culture, DateTimeStyles.AllowWhiteSpaces, out date);
		}

		/// <summary>A drawing surface to measure on for the ambient's chart.</summary>
		public static IGraphicsEx GetGraphicsEx(IAmbient ambient)
		{
			System.Windows.Forms.Control control = ambient as System.Windows.Forms.Control;
			Graphics g = control != null ? control.CreateGraphics() : Graphics.FromImage(new Bitmap(1, 1));
			return new GraphicsEx(g, true);
		}
	}
}
