using System;
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Enum names and parsing, with the names of each value kept after the first use.
    /// </summary>
    public static class EnumHelper<T> where T : struct
    {
        private static readonly Dictionary<T, string> Names = new Dictionary<T, string>();

        public static string ToString(T value)
        {
            lock (Names)
            {
                string name;
                if (!Names.TryGetValue(value, out name))
                {
                    name = value.ToString();
                    Names[value] = name;
                }
                return name;
            }
        }

        /// <summary>
        /// The value whose localized name is the given text, or default(T) when none is.
        /// </summary>
        public static T ParseLocalized(object localizedName, Func<T, string> getLocalizedName)
        {
            var text = localizedName?.ToString();
            return Enum.GetValues(typeof(T)).Cast<T>().FirstOrDefault(v => getLocalizedName(v) == text);
        }

        /// <summary>
        /// Parses a name or number (ignoring case), or returns default(T).
        /// </summary>
        public static T ParseOrReturnDefault(string text)
        {
            T value;
            return Enum.TryParse(text, true, out value) ? value : default(T);
        }
    }
}
