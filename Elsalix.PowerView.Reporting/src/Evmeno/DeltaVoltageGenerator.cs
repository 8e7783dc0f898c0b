/*
 * Turns each voltage criteria result into a delta-voltage channel with the same phase type and
 * number as that result. Each channel carries two measurements built from the same deltas: one
 * scaled to percent of the criterion's reference value, and one holding the raw values. The deltas
 * are sorted by OriginalIndex before each array is built, so entry i of both arrays refers to the
 * same delta. One channel is produced per input result, in input order, and an empty input gives
 * an empty list.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml;
using System.Linq;
using System.Collections.Generic;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    public class DeltaVoltageGenerator
    {
        public IEnumerable<PQChannel> Get(IEnumerable<PQCriteriaResult> voltageCriteriaResults)
        {
            var result = new List<PQChannel>();

            foreach (var p in voltageCriteriaResults)
            {
                var pqChannel = PQChannelBuilder.StartBuilding()
                                                .WithQuantityType(QuantityType.DeltaVoltage)
                                                .WithPhaseType(p.QuantityInfo.PhaseType)
                                                .WithPhaseNumber(p.QuantityInfo.PhaseNumber)
                                                .Build();

                // The reference value is the divisor for the percent series; the division is done
                // in float, so a zero reference gives infinite or NaN entries rather than an
                // exception.
                var threshold = p.PQCriteria.ReferenceValue;

                // Percent series: each delta is multiplied by 100 and divided by the reference
                // value, e.g. a delta of 0.05 with a reference of 0.1 becomes 0.05 * 100 / 0.1 =
                // 50.
                var measurement = PQMeasurementBuilder.StartBuilding()
                                                      .WithIntervalType(IntervalType.Individual)
                                                      .WithQuantityType(QuantityType.DeltaVoltage)
                                                      .WithUnit(Unit.Percent)
                                                      .WithData(p.AllDeltas.OrderBy(x => x.OriginalIndex).Select(x => (float)(x.Value * 100) / (float)threshold).ToArray())
                                                      .Build();

                // Second series keeps the unscaled deltas in the same OriginalIndex order, tagged
                // Avg3s and given the default unit.
                var absoluteMeasurement = PQMeasurementBuilder.StartBuilding()
                                      .WithIntervalType(IntervalType.Avg3s)
                                      .WithQuantityType(QuantityType.DeltaVoltage)
                                      .WithDefaultUnit()
                                      .WithData(p.AllDeltas.OrderBy(x => x.OriginalIndex).Select(x => x.Value).ToArray())
                                      .Build();

                pqChannel.AddMeasurement(measurement);
                pqChannel.AddMeasurement(absoluteMeasurement);

                result.Add(pqChannel);
            }
            return result;
        }
    }
}
