/*
 * Supplies axis titles for the trend charts: a fixed localised X title, and a Y title chosen from
 * the quantity with qualifier and sign removed. Voltage and active power get dedicated
 * form-resource strings. Reactive power gets its symbol followed by " / " and the Pmax label,
 * matching the Pmax-normalised series. Other quantities, such as frequency, get the quantity with
 * its unit and prefix.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Ralrarel.Resources;

namespace Elsalix.PowerView.Reporting.Ralrarel.Pages
{
    public class RalrarelChartPlotterAxis : IChartPlotterAxis
    {
        public string GetXAxisTitle()
        {
            return Localization.GetString("XAxisTrend");
        }

        /// <summary>
        /// Stores resource names rather than text, so ResourceManager looks them up in the current
        /// UI culture at call time.
        /// </summary>
        readonly IDictionary<QuantityType, string> _dictionary = new Dictionary<QuantityType, string>()
        {
            { QuantityType.Voltage, nameof(RalrarelFormResources.ValueAxisVoltage) },
            { QuantityType.ActivePower, nameof(RalrarelFormResources.ValueAxisActivePower) }
        };

        public virtual string GetYAxisTitle(IPQMeasurement measurement)
        {
            // Stripping qualifier and sign lets both reactive-power channels share one title.
            var quantity = measurement.QuantityInfo.QuantityType.GetQuantityTypeWithoutQualifierAndSign();
            if (_dictionary.TryGetValue(quantity, out var resource))
                return RalrarelFormResources.ResourceManager.GetString(resource);
            if (_dictionary.ContainsKey(measurement.QuantityInfo.QuantityType))
                return RalrarelFormResources.ResourceManager.GetString(_dictionary[quantity]);
            if (measurement.QuantityInfo.QuantityType.GetQuantityTypeWithoutQualifierAndSign() == QuantityType.ReactivePower)
                return Localization.GetSymbolOnly(quantity.GetQuantityTypeWithoutQualifierAndSign()) + " / " + RalrarelFormResources.Pmax;
            // Fallback for quantities without a special title, built from the measurement's own
            // unit and prefix.
            return Localization.GetQuantityTypeUnit(
                quantity,
                measurement.UnitInfo.Unit,
                measurement.UnitInfo.UnitPrefix);
        }
    }
}
