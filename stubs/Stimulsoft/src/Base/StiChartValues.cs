// Stand-in's chart value conversion: turns the numbers, times and texts of data rows into plot positions.
using System;
using System.Globalization;

namespace Stimulsoft.Base.Chart
{
    internal static class StiChartValues
    {
        /// <summary>A number for the value: times as OLE dates, texts parsed invariantly; null when it is none.</summary>
        public static double? ToNumber(object value)
        {
            switch (value)
            {
                case null: return null;
                case DBNull _: return null;
                case DateTime time: return time.ToOADate();
                case string text: return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed) ? parsed : (double?)null;
                case IConvertible number:
                    try
                    {
                        var d = number.ToDouble(CultureInfo.InvariantCulture);
                        return double.IsNaN(d) || double.IsInfinity(d) ? (double?)null : d;
                    }
                    catch (FormatException) { return null; }
                    catch (InvalidCastException) { return null; }
                default: return null;
            }
        }
    }
}
