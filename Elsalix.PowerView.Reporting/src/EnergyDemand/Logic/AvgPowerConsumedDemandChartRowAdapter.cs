/*
 * Turns the averaged demand rows for the consumed direction into four chart values in a fixed
 * order. These are fundamental active power, net fundamental reactive power, unbalanced
 * fundamental apparent power and apparent reactive power. Each lookup uses Single, so the input
 * must hold exactly one row per type, or enumeration throws when it reaches that row.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.EnergyDemand.ReportRows;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
	internal class AvgPowerConsumedDemandChartRowAdapter : IReportRows<AvgPowerDemandChartRow>
	{
		private readonly IEnumerable<AvgPowerDemandRow> _avgPowDemand;

		public AvgPowerConsumedDemandChartRowAdapter(IEnumerable<AvgPowerDemandRow> avgPowDemand)
		{
			_avgPowDemand = avgPowDemand;
		}

		public IEnumerable<AvgPowerDemandChartRow> Build()
		{
			yield return new AvgPowerDemandChartRow {QValue = _avgPowDemand.Single(x => x.QType == QuantityType.FundamentalActivePowerPositive).Value};
			var row = new AvgPowerDemandChartRow();
			// A NaN on either reactive side is counted as 0 so that the net is still a number; for
			// example, inductive 40 and capacitive NaN give 40 - 0 = 40.
			var qValue = double.IsNaN(_avgPowDemand.Single(x => x.QType == QuantityType.FundamentalReactivePowerInductivePositive).Value) ? 0 : _avgPowDemand.Single(x => x.QType == QuantityType.FundamentalReactivePowerInductivePositive).Value;
			var qNeg = double.IsNaN(_avgPowDemand.Single(x => x.QType == QuantityType.FundamentalReactivePowerCapacitivePositive).Value) ? 0 : _avgPowDemand.Single(x => x.QType == QuantityType.FundamentalReactivePowerCapacitivePositive).Value;
			var qValueActual = qValue - qNeg;
			row.QValue = qValueActual;
			yield return row;
		    yield return new AvgPowerDemandChartRow {QValue = _avgPowDemand.Single(x => x.QType == QuantityType.UnbalancedFundamentalApparentPowerPositive).Value};
			yield return new AvgPowerDemandChartRow { QValue = _avgPowDemand.Single(x => x.QType == QuantityType.ApparentReactivePowerPositive).Value };
		}
	}
}
