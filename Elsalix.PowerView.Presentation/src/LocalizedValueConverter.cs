using Elsalix.PowerView.PQ;
using System;
using System.Globalization;
using System.Linq;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Converts string using localization information
    /// </summary>
    public class LocalizedValueConverter
    {
        /// <summary>
        /// Converts value from string
        /// </summary>
        /// <param name="value">Numeric value to convert.</param>
        /// <param name="unitInfo">Unit to check for.</param>
        /// <returns>Converted value.</returns>
        public static double FromString(string value, UnitInfo unitInfo)
        {
            return TryParseValue(value, Localization.GetUnit(unitInfo));
        }

        /// <summary>
        /// Converts value from string
        /// </summary>
        /// <param name="value">Numeric value to convert.</param>
        /// <param name="unit">Unit to check for.</param>
        /// <returns>Converted value.</returns>
        public static double FromString(string value, Unit unit)
        {
            return TryParseValue(value, Localization.GetUnit(unit));
        }

        /// <summary>
        /// Tries to parse value from inserted string.
        /// </summary>
        /// <param name="value">Value to parse.</param>
        /// <param name="unitDescription">Unit description to check for.</param>
        /// <returns>Parsed value, or 0 if parsing fails.</returns>
        private static double TryParseValue(string value, string unitDescription)
        {
            // Null, empty or whitespace-only input yields 0, the same as unparsable text, so
            // callers can't tell blank from invalid.
            if (string.IsNullOrWhiteSpace(value))
            {
                return 0;
            }
            try
            {
                if (!string.IsNullOrEmpty(unitDescription))
                {
                    // Every occurrence of the localized unit text is removed, not only a trailing
                    // one, before the number is read.
                    value = value.Replace(unitDescription, string.Empty).Trim();
                }

                // Spaces are removed so digit-group spacing such as "1 250,5" parses as one
                // number; non-breaking spaces are left in place.
                value = value.Replace(" ", "");
                double val;
                // NumberStyles.Any with the current culture's format accepts its decimal and group
                // separators, currency sign, exponent and parentheses.
                return double.TryParse(value, NumberStyles.Any,
                    Localization.CurrentCulture.NumberFormat, out val) ? val : 0;
            }
            catch
            {
                return 0;
            }
        }
    }
}
