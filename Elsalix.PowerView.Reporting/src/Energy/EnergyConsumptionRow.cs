/*
 * Holds one energy consumption row as a string-keyed bag of values. Each property reads and writes
 * the entry named after itself, and reads pass the stored value through Coalesce with the
 * localized not-available text.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Energy
{
    internal class EnergyConsumptionRow
    {
        /// <summary>
        /// Keys are the property names taken with nameof, plus any other key a caller passes to
        /// Set.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();


        public object Time
        {
            get => Get(nameof(Time));
            set => Set(nameof(Time), value);
        }

        public object Value
        {
            get => Get(nameof(Value));
            set => Set(nameof(Value), value);
        }

        public object RecName
        {
            get => Get(nameof(RecName));
            set => Set(nameof(RecName), value);
        }

        public object Index
        {
            get => Get(nameof(Index));
            set => Set(nameof(Index), value);
        }

        public object Colorize
        {
            // Index must hold a boxed int for the cast to succeed. The result is the text of a
            // boolean, so index 4 gives "True" and index 3 gives "False".
            get => ((int)Index % 2 == 0).ToString();
        }

        /// <summary>
        /// Overwrites any earlier entry under the same key, so the last value set wins.
        /// </summary>
        public void Set(string what, object value)
        {
            _values[what] = value;
        }

        private object Get(string p)
        {
            return _values.GetOrDefault(p).Coalesce(Presentation.Localization.NotAvailable);
        }
    }
}
