// How the values of an axis are written as text: number, percentage, date or time, with decimals or a custom format.
using System;
using System.ComponentModel;
using System.Globalization;
using DravoTec.WinForms.Internal;

namespace DravoTec.WinForms
{
	/// <summary>
	/// The format of axis labels or data values. Dates are held as OLE automation dates.
	/// A custom format string, when set, is used as the .NET format of the number or date.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public sealed class ValueFormat : IRequiresAmbient, IPersistable
	{
		private IAmbient ambient;
		private AxisFormat format = AxisFormat.Number;
		private int decimals;
		private string customFormat;
		private AmbientCulture culture;
		private RepaintFlags affectedMargins;

		public ValueFormat()
		{
		}

		internal ValueFormat(IAmbient ambient)
		{
			this.ambient = ambient;
		}

		void IRequiresAmbient.SetAmbient(IAmbient ambient)
		{
			this.ambient = ambient;
		}

		internal RepaintFlags AffectedMargins
		{
			get { return affectedMargins; }
			set { affectedMargins = value; }
		}

		private void Repaint()
		{
			if (ambient != null)
				ambient.InvalidateComponents(affectedMargins | RepaintFlags.Axes | RepaintFlags.Layout | RepaintFlags.Paint);
		}

		[DefaultValue(AxisFormat.Number)]
		public AxisFormat Format
		{
			get { return format; }
			set { format = value; Repaint(); }
		}

		[DefaultValue(0)]
		public int Decimals
		{
			get { return decimals; }
			set { decimals = value; Repaint(); }
		}

		[DefaultValue(null)]
		public string CustomFormat
		{
			get { return customFormat; }
			set { customFormat = value; Repaint(); }
		}

		[Browsable(false)]
		public CultureInfo Culture
		{
			get { return culture.Get(ambient); }
			set { culture.Set(value); Repaint(); }
		}

		public bool IsDate
		{
			get { return format == AxisFormat.Date || format == AxisFormat.LongDate; }
		}

		public bool IsTime
		{
			get { return format == AxisFormat.Time; }
		}

		public bool IsDateTime
		{
			get { return IsDate || IsTime || format == AxisFormat.DateTime; }
		}

		public bool IsPercentage
		{
			get { return format == AxisFormat.Percentage; }
		}

		/// <summary>A copy that can be edited without changing this format.</summary>
		public ValueFormat Copy()
		{
			ValueFormat copy = (ValueFormat)MemberwiseClone();
			return copy;
		}

		/// <summary>The value written in this format.</summary>
		public string FormatValue(double value)
		{
			return FormatNumber(value);
		}

		/// <summary>The value written in this format; date formats read it as an OLE date.</summary>
		public string FormatNumber(double value)
		{
			CultureInfo c = Culture;
			if (IsDateTime)
			{
				if (double.IsNaN(value) || value < -657435.0 || value > 2958465.99999999)
					return string.Empty;
				return FormatDateTime(DateTime.FromOADate(value), c);
			}
			if (!string.IsNullOrEmpty(customFormat))
				return value.ToString(customFormat, c);
			string fixedDecimals = decimals.ToString(CultureInfo.InvariantCulture);
			switch (format)
			{
				case AxisFormat.None:
					return value.ToString(c);
				case AxisFormat.Currency:
					return value.ToString("C" + fixedDecimals, c);
				case AxisFormat.Scientific:
					return value.ToString("E" + fixedDecimals, c);
				case AxisFormat.Percentage:
					return value.ToString("P" + fixedDecimals, c);
				default:
					return value.ToString("N" + fixedDecimals, c);
			}
		}

		/// <summary>The date written in this format.</summary>
		public string FormatDateTime(DateTime date, CultureInfo c)
		{
			if (!string.IsNullOrEmpty(customFormat))
				return date.ToString(customFormat, c);
			switch (format)
			{
				case AxisFormat.LongDate:
					return date.ToString("D", c);
				case AxisFormat.Time:
					return date.ToString("T", c);
				case AxisFormat.DateTime:
					return date.ToString("g", c);
				default:
					return date.ToString("d", c);
			}
		}

		/// <summary>Reads a value written in this format.</summary>
		public double Parse(string text)
		{
			CultureInfo c = Culture;
			if (IsDateTime)
				return DateTime.Parse(text, c).ToOADate();
			text = text.Trim();
			if (IsPercentage && text.EndsWith(c.NumberFormat.PercentSymbol, StringComparison.Ordinal))
				return double.Parse(text.Substring(0, text.Length - c.NumberFormat.PercentSymbol.Length), NumberStyles.Any, c) / 100.0;
			return double.Parse(text, NumberStyles.Any, c);
		}

		void IPersistable.Serialize(bool saving, IPersistBase persist)
		{
			format = (AxisFormat)persist.Serialize("Format", format, AxisFormat.Number);
			persist.Serialize("Decimals", ref decimals, 0);
			persist.Serialize("CustomFormat", ref customFormat);
			culture.Serialize("Culture", saving, persist);
		}
	}
}
