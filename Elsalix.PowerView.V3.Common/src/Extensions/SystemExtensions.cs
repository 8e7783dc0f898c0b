using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Elsalix.PowerView.V3.Common.Extensions
{
    /// <summary>
    /// Parse helpers for the text values of the instrument's record XML (numbers are written with
    /// the invariant culture) and for its time structures (year, month, day, hour, min, sec).
    /// </summary>
    public static class SystemExtensions
    {
        public static bool TryParseInt(this string me, out int value)
        {
            return int.TryParse(me, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public static bool TryParseLong(this string me, out long value)
        {
            return long.TryParse(me, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        public static bool TryParseDouble(this string me, out double value)
        {
            return double.TryParse(me, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public static bool TryParseFloat(this string me, out float value)
        {
            return float.TryParse(me, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public static bool TryParseFloatCurrentUICulture(this string me, out float value)
        {
            return float.TryParse(me, NumberStyles.Float, CultureInfo.CurrentUICulture, out value);
        }

        public static bool TryParseDecimal(this string me, out decimal value)
        {
            return decimal.TryParse(me, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public static bool Contains(this string me, string value, StringComparison comparison)
        {
            return me != null && me.IndexOf(value, comparison) >= 0;
        }

        public static IEnumerable<T> FromSingleItem<T>(this T me)
        {
            yield return me;
        }

        /// <summary>
        /// Reads an object with the text members year, month, day, hour, min and sec (each record
        /// type has its own such class), or an XML element with those children. A missing object or a value that does not parse gives
        /// DateTime.MinValue; a missing time member counts as 0.
        /// </summary>
        public static DateTime ConvertTimeStructure(this object me)
        {
            if (me == null)
                return DateTime.MinValue;
            // The parts are numbers as the instrument and the settings writer put them: the seconds
            // may carry a fraction or an exponent ("5E+000", Analyzer GeneralRecorderUC.GetTimeStructure).
            double Part(string name)
            {
                if (me is XElement element)
                    return ((string)element.Element(name)).TryParseDouble(out var value) ? value : 0;
                var property = me.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                return property != null && Convert.ToString(property.GetValue(me, null), CultureInfo.InvariantCulture).TryParseDouble(out var part) ? part : 0;
            }
            try
            {
                return new DateTime((int)Part("year"), (int)Part("month"), (int)Part("day"), (int)Part("hour"), (int)Part("min"), 0).AddSeconds(Part("sec"));
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// The XML element name of a member: the name its XmlElement attribute gives, else the
        /// member name.
        /// </summary>
        public static string GetXmlElementName<T, TProperty>(Expression<Func<T, TProperty>> member)
        {
            var info = ((MemberExpression)member.Body).Member;
            var attribute = (XmlElementAttribute)Attribute.GetCustomAttribute(info, typeof(XmlElementAttribute));
            return attribute != null && !string.IsNullOrEmpty(attribute.ElementName) ? attribute.ElementName : info.Name;
        }

        /// <summary>
        /// The raw bytes of the values as base64, in pieces of three values (12 bytes, 16
        /// characters, no padding except in the last piece), so the pieces joined are one base64
        /// text, as the data file's BinaryData holds it.
        /// </summary>
        public static IEnumerable<string> ConvertToBase64Array(this float[] values)
        {
            const int valuesPerPiece = 3;
            var bytes = new byte[valuesPerPiece * sizeof(float)];
            for (int start = 0; start < values.Length; start += valuesPerPiece)
            {
                int count = Math.Min(valuesPerPiece, values.Length - start);
                Buffer.BlockCopy(values, start * sizeof(float), bytes, 0, count * sizeof(float));
                yield return Convert.ToBase64String(bytes, 0, count * sizeof(float));
            }
        }
    }
}
