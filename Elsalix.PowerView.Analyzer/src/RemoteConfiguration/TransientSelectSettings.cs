/*
 * Turns every TransientNGND enum value into a combobox item pairing its localized label with its
 * numeric value as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    class TransientSelectSettings
    {
        public static IEnumerable<object> GetItems()
        {
            // Cast<int> unboxes each value, so the enum's underlying type must be int.
            return Enum.GetValues(typeof(Elsalix.PowerView.PQ.PV.TransientNGND)).Cast<int>().Select(value => new ComboboxItem(Localization.GetTransientNGndString((Elsalix.PowerView.PQ.PV.TransientNGND)value), value.ToString()));
        }
    }
}
