/*
 * Names a chart series by the measurement's phase symbol, adding " / " and the localized Pmax
 * label when the base quantity type equals (QuantityType)77.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.Ralrarel.Characteristics
{
    public class RalrarelPlotterSeriesNameProvider : Common.Chart.IChartPlotterSeriesNameProvider
    {
        public string GetName(IPQMeasurement measurement)
        {
            // Stripping qualifier and sign lets every qualified or signed variant of the quantity
            // match the single comparison below.
            var type = PQConversion.GetQuantityTypeWithoutQualifierAndSign(measurement.QuantityInfo.QuantityType);

            if (type == (QuantityType)77)
            {
                return Localization.GetSymbolPhase(measurement, DisplayFormatting.PlainText) + " / " +
                       Resources.RalrarelFormResources.Pmax;
            }
            else
            {
                return Localization.GetSymbolPhase(measurement, DisplayFormatting.PlainText);
            }
        }
    }
}
