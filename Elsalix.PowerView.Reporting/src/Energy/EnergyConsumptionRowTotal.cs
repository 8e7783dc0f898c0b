/*
 * Holds one total row of energy consumption (interval, total and record name) as a string-keyed
 * bag of values. Reads pass the stored entry through Coalesce with the localized not-available
 * text.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Energy
{
    internal class EnergyConsumptionRowTotal
    {
        /// <summary>
        /// Keys are the property names taken with nameof, plus any key a caller passes to Set.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();


        public object Interval
        {
            get => Get(nameof(Interval));
            set => Set(nameof(Interval), value);
        }

        public object Total
        {
            get => Get(nameof(Total));
            set => Set(nameof(Total), value);
        }

        public object RecName
        {
            get => Get(nameof(RecName));
            set => Set(nameof(RecName), value);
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
