/*
 * Builds a combobox item for every PowerMeasurementMethodEnum value, in the order Enum.GetValues
 * returns them. Each item pairs the localized text with the integer value written as a string.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    static class PowerMeasurementSettings
    {
        public static IEnumerable<object> GetItems()
        {
            return System.Enum.GetValues(typeof(PowerMeasurementMethodEnum)).Cast<int>()
                .Select(value => new ComboboxItem(
                    Localization.GetMeasurementMethodString((PowerMeasurementMethodEnum)value), value.ToString()))
               ;
        }
    }
}
