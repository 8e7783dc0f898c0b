/*
 * Builds one stacked chart row per timeline point from five measurements chosen by energy
 * direction. These are active power, unbalanced apparent power, apparent reactive power, and the
 * two reactive sides, which are combined into a net value. All five must be present, and each must
 * have at least as many values as the timeline has entries, or the indexing throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.EnergyDemand.ReportRows;
using Elsalix.PowerView.V3.Common.Mean;
using EnergyDirection = Elsalix.PowerView.Reporting.Common.EnergyDirection;
namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    internal class AvgPowerDemandStackedChartRowBuilder : IReportRows<AvgPowerDemandStackedChartRow>
    {
        private readonly RecordIntervalAggregator _intervalAggregator;
        private readonly EnergyDirection _energyDirection;
        private readonly IEnumerable<PQMeasurement> _measurements;

        public AvgPowerDemandStackedChartRowBuilder(IEnumerable<PQMeasurement> measurements, RecordIntervalAggregator intervalAggregator, EnergyDirection energyDirection)
        {
            _intervalAggregator = intervalAggregator;
            _energyDirection = energyDirection;
            _measurements = measurements;
        }

        /// <summary>
        /// Returns null when the type is absent, which later fails at AsArray.
        /// </summary>
        private PQMeasurement GetMeasurement(QuantityType qType)
        {
            return _measurements.FirstOrDefault(x => x.QuantityInfo.QuantityType == qType);
		}

        public IEnumerable<AvgPowerDemandStackedChartRow> Build()
        {
			QuantityType ps, pSUn, pSen, qs, qSUn;
			switch (_energyDirection)
			{
				case EnergyDirection.Consumed:
				    ps = QuantityType.FundamentalActivePowerPositive;
				    pSUn = QuantityType.UnbalancedFundamentalApparentPowerPositive;
					pSen = QuantityType.ApparentReactivePowerPositive;
					qs = QuantityType.FundamentalReactivePowerInductivePositive;
					qSUn = QuantityType.FundamentalReactivePowerCapacitivePositive;
					break;
				case EnergyDirection.Generated:
                    ps = QuantityType.FundamentalActivePowerNegative;
					pSUn = QuantityType.UnbalancedFundamentalApparentPowerNegative;
					pSen = QuantityType.ApparentReactivePowerNegative;
					qs = QuantityType.FundamentalReactivePowerInductiveNegative;
					qSUn = QuantityType.FundamentalReactivePowerCapacitiveNegative;
					break;
				default:
					// Any other direction throws, and only when enumeration starts, because Build
					// is an iterator.
					throw new NotImplementedException();
			}

            var ps1 = GetMeasurement(ps);
            var suIntervalInfo = GetMeasurement(pSUn);
            var senIntervalInfo = GetMeasurement(pSen);

            var qsIntervalInfo = GetMeasurement(qs);
            var squIntervalInfo = GetMeasurement(qSUn);

            // The aggregator's timeline sets the number of rows and the index range for every
            // array.
            var timeLine = _intervalAggregator.GetTimeLine().ToList();

			var pPlusIntervals = ps1.AsArray;
			var suIntervals = suIntervalInfo.AsArray;
			var senIntervals = senIntervalInfo.AsArray;

			var qPlusIntervals = qsIntervalInfo.AsArray;
			var squIntervals = squIntervalInfo.AsArray;

            // Net reactive power per interval is inductive minus capacitive, for example 50 - 20 =
            // 30. NaN is not replaced here, so a NaN on either side gives NaN.
            var qPlus = new double[timeLine.Count];
            for (int i = 0; i < qPlus.Length; i++)
            {
                qPlus[i] = qPlusIntervals[i] - squIntervals[i];
            }

			var axisName = "";
	        // Only four units are joined, without the capacitive measurement's unit. Each unit is
	        // followed by a space, so the text ends with one.
	        foreach (var unit in new[] {ps1.UnitInfo, suIntervalInfo.UnitInfo, senIntervalInfo.UnitInfo, qsIntervalInfo.UnitInfo})
            {
                axisName += Presentation.Localization.GetUnit(unit) +" ";
            }
            
            for (int i = 0; i < timeLine.Count; i++)
            {
                // Every row carries the same axis name.
                var row = new AvgPowerDemandStackedChartRow
                {
                        QPlus = qPlus[i],
                        Sen = senIntervals[i],
                        Su = suIntervals[i],
                        PPlus = pPlusIntervals[i],
                        Time = timeLine[i],
                        YAxisName = axisName
                };
                yield return row;
            }
        }
    }
}
