/*
 * Supplies chart axis titles: a fixed localized trend title for the X axis, and a Y title built
 * from the measurement's quantity type, unit and unit prefix.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common.Interfaces;

namespace Elsalix.PowerView.Reporting.Common.Chart.Axis;

internal class ChartPlotterAxis : IChartPlotterAxis
{
    #region Methods

    public string GetXAxisTitle => Localization.GetString("XAxisTrend");

    /// <summary>
    /// The explicit interface method returns the same text as the GetXAxisTitle property, so
    /// callers holding the interface and callers holding the class get the same title.
    /// </summary>
    string IChartPlotterAxis.GetXAxisTitle() => Localization.GetString("XAxisTrend");

    public virtual string GetYAxisTitle(IPQMeasurement measurement) => Localization.GetQuantityTypeUnit(measurement.QuantityInfo.QuantityType, measurement.UnitInfo.Unit, measurement.UnitInfo.UnitPrefix);
    #endregion
}
