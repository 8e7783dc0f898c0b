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

namespace DravoTec.WinForms.Internal
{
	/// <summary>The numbers of the chart's context menus in its command set.</summary>
	internal static class IMenuId
	{
		public const int Pane = 98;
	}
}

namespace DravoTec.WinForms.Internal
{
	/// <summary>Fills the combo boxes of the settings pages.</summary>
	internal static class ComboBoxFiller
	{
		/// <summary>Adds the numbers from to to.</summary>
		public static void Fill(System.Windows.Forms.ComboBox combo, int from, int to)
		{
			combo.Items.Clear();
			for (int i = from; i <= to; i++)
				combo.Items.Add(i);
		}

		/// <summary>Adds count texts of the chart's string table, keyed by format with the index 0 to count-1.</summary>
		public static void Fill(System.Windows.Forms.ComboBox combo, IAmbient ambient, string format, int count)
		{
			combo.Items.Clear();
			for (int i = 0; i < count; i++)
				combo.Items.Add(ambient.GetStringFromTable(string.Format(CultureInfo.InvariantCulture, format, i)));
		}
	}
}

namespace DravoTec.WinForms.Internal
{
	/// <summary>What an extension tells the chart about itself.</summary>
	public sealed class ExtensionInfo
	{
		/// <summary>How the chart treats an extension.</summary>
		[Flags]
		public enum Flag
		{
			None = 0,
			NoDesignTimeSerializeSeries = 0x1,
		}

		public string Name;
		public int Version;
		public Flag Flags;
	}
}

namespace DravoTec.WinForms.Internal
{
	/// <summary>Gives count colours blending evenly from one colour to another.</summary>
	internal sealed class ColorBlender
	{
		private readonly Color from, to;
		private readonly int count;
		private int index;

		public ColorBlender(Color from, Color to, int count)
		{
			this.from = from;
			this.to = to;
			this.count = Math.Max(count, 1);
		}

		public void StartBlending()
		{
			index = 0;
		}

		/// <summary>The next colour; after count colours it stays at the last one.</summary>
		public Color NextColor()
		{
			double f = count <= 1 ? 0 : Math.Min(index, count - 1) / (double)(count - 1);
			index++;
			return Color.FromArgb(
				(int)(from.A + (to.A - from.A) * f),
				(int)(from.R + (to.R - from.R) * f),
				(int)(from.G + (to.G - from.G) * f),
				(int)(from.B + (to.B - from.B) * f));
		}
	}
}
