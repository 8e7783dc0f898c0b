/*
 * Turns the averaged demand rows for the generated direction into four chart values. They follow
 * the consumed adapter's order, but use the negative quantity types. Each lookup uses Single, so
 * the input needs exactly one row per type.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.EnergyDemand.ReportRows;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
	internal class AvgPowerGeneratedDemandChartRowAdapter : IReportRows<AvgPowerDemandChartRow>
	{
		private readonly IEnumerable<AvgPowerDemandRow> _avgPowDemand;

		public AvgPowerGeneratedDemandChartRowAdapter(IEnumerable<AvgPowerDemandRow> avgPowDemand)
		{
			_avgPowDemand = avgPowDemand;
		}

		public IEnumerable<AvgPowerDemandChartRow> Build()
		{
			yield return new AvgPowerDemandChartRow {QValue = _avgPowDemand.Single(x => x.QType == QuantityType.FundamentalActivePowerNegative).Value};
			var row = new AvgPowerDemandChartRow();
			// Unlike the consumed adapter, NaN is not replaced, so a NaN on either side makes the
			// net NaN; for example, 30 - 10 gives 20.
			var qValue = _avgPowDemand.Single(x => x.QType == QuantityType.FundamentalReactivePowerInductiveNegative).Value - _avgPowDemand.Single(x => x.QType == QuantityType.FundamentalReactivePowerCapacitiveNegative).Value;
			row.QValue = qValue;
			yield return row;
		    yield return new AvgPowerDemandChartRow {QValue = _avgPowDemand.Single(x => x.QType == QuantityType.UnbalancedFundamentalApparentPowerNegative).Value};
			yield return new AvgPowerDemandChartRow { QValue = _avgPowDemand.Single(x => x.QType == QuantityType.ApparentReactivePowerNegative).Value };
		}
	}
}
