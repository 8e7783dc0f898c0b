/*
 * Collapses each measurement to one value and builds a report row for it. The value comes from the
 * averaging calculator chosen for its quantity type. The row holds a colored short name, a
 * localized long name, the value with its unit, and the chart color. Rows are produced lazily, one
 * per measurement, in input order.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.EnergyDemand.ReportRows;
using Elsalix.PowerView.Reporting.EnergyDemand.Resources;
using Elsalix.PowerView.V3.Common.Calculator;
namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    internal class AvgPowerDemandRowBuilder : IReportRows<AvgPowerDemandRow>
    {
        private readonly IEnumerable<PQMeasurement> _meas;
        private readonly AverageCalculatorProvider _calculatorProvider;

        public AvgPowerDemandRowBuilder(IEnumerable<PQMeasurement> meas)
        {
            _meas = meas;
            _calculatorProvider = new AverageCalculatorProvider();
        }

        public IEnumerable<AvgPowerDemandRow> Build()
        {
            foreach (var measurement in _meas)
            {
                var qType = measurement.QuantityInfo.QuantityType;

                // The calculator chosen by quantity type reduces the whole interval array to a
                // single value.
                var value = _calculatorProvider.GetCalculator(qType).Calculate(measurement.AsArray);
                
                // Types not in the color scheme get an empty color string.
                var color = EnergyDemandChartColorScheme.GetColor(qType);
                var row = new AvgPowerDemandRow(qType);
                
                // The resource key is the quantity type name followed by "Short". This lookup uses
                // the resource manager's default culture, while the long name below passes the
                // current culture.
                row.SetString("QNameShort", HtmlHelper.TextColorRGB(EnergyDemandResources.ResourceManager.GetString(measurement.QuantityInfo.QuantityType + "Short"), color));
                row.SetString("QNameLong", EnergyDemandResources.ResourceManager.GetString(qType.ToString(), Localization.CurrentCulture));
                
                row.SetValueWithUnit("QValue", value, measurement.UnitInfo);
                row.SetString("QColor", color);
                yield return row;
            }
        }
    }
}
