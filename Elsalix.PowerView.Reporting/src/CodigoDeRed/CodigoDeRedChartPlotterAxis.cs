/*
 * Builds the Y-axis title for Codigo de Red charts by passing the measurement's quantity type,
 * unit and unit prefix to Localization.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common.Chart.Axis;

namespace Elsalix.PowerView.Reporting.CodigoDeRed
{
    internal class CodigoDeRedChartPlotterAxis : ChartPlotterAxis
    {
        public override string GetYAxisTitle(IPQMeasurement measurement)
        {
            var type = measurement.QuantityInfo.QuantityType;
            // Localization must not know about the unintuitive IEC flicker naming
            if (measurement.QuantityInfo.QuantityType == QuantityType.FlickerPST)
            {
                // Only the quantity type is swapped here; unit and prefix still come from the
                // measurement.
                type = QuantityType.FLICKER_A_P;
            }
            return Localization.GetQuantityTypeUnit(type, measurement.UnitInfo.Unit, measurement.UnitInfo.UnitPrefix);
        }
    }
}
