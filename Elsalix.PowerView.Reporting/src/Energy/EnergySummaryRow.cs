/*
 * Holds one summary row of an energy report as a bag of loosely typed values keyed by property
 * name. Each object-typed property reads and writes the shared dictionary through Get and Set, so
 * a value stored with Set("TotCost", x) is the one TotCost returns; Id is kept apart as a plain
 * property.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Energy
{
    internal class EnergySummaryRow
    {
        /// <summary>
        /// Keys are the property names produced by nameof, so renaming a property also changes the
        /// key that string callers of Set must use.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public int Id { get; set; }

        public object TotCost
        {
            get
            {
                return Get(nameof(TotCost));
            }
            set
            {
                Set(nameof(TotCost), value);
            }
        }

        public object Duration
        {
            get
            {
                return Get(nameof(Duration));
            }
            set
            {
                Set(nameof(Duration), value);
            }
        }

        public object TotEnergy
        {
            get
            {
                return Get(nameof(TotEnergy));
            }
            set
            {
                Set(nameof(TotEnergy), value);
            }
        }

        public object RecName
        {
            get
            {
                return Get(nameof(RecName));
            }
            set
            {
                Set(nameof(RecName), value);
            }
        }

        public object Interval
        {
            get
            {
                return Get(nameof(Interval));
            }
            set
            {
                Set(nameof(Interval), value);
            }
        }

        public object Index
        {
            get
            {
                return Get(nameof(Index));
            }
            set
            {
                Set(nameof(Index), value);
            }
        }

        public object StartTime
        {
            get
            {
                return Get(nameof(StartTime));
            }
            set
            {
                Set(nameof(StartTime), value);
            }
        }

        /// <summary>
        /// Any key is accepted, and setting an existing key overwrites its earlier value.
        /// </summary>
        public void Set(string what, object value)
        {
            _values[what] = value;
        }

        /// <summary>
        /// The lookup result, including for a key never set, is passed through Coalesce with
        /// Localization.NotAvailable, which decides what such entries read as.
        /// </summary>
        private object Get(string p)
        {
            return _values.GetOrDefault(p).Coalesce(Localization.NotAvailable);
        }
    }
}
