/*
 * Splits each of four reactive power totals across phases, scaling it by the matching apparent
 * power total. For each record, earlier per-phase results are removed, and then the four pairs of
 * reactive and apparent quantities are processed in parallel. Each pair needs single RmsAvg totals
 * for both quantities plus per-phase voltage and current, and it yields one channel per phase. New
 * channels are collected in a concurrent queue and added to the record only after all pairs
 * finish.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PQ.Calculator;

namespace Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.ThreeWireSpecific
{
    public class ReactivePhaseDemandCalculator : IPostProcess
    {
        public void Process(PQData pqData)
        {
            foreach (var pq in pqData.PQDataRecords)
                Process(pq);
        }

        public void Process(PQDataSingleRecord rec)
        {
            var tuples = new List<Tuple<QuantityType, QuantityType>>
            {
                Tuple.Create(QuantityType.ReactivePowerInductivePositive, QuantityType.ApparentPowerEffectivePositive),
                Tuple.Create(QuantityType.ReactivePowerCapacitiveNegative, QuantityType.ApparentPowerEffectivePositive),
                Tuple.Create(QuantityType.ReactivePowerInductiveNegative, QuantityType.ApparentPowerEffectiveNegative),
                Tuple.Create(QuantityType.ReactivePowerCapacitivePositive, QuantityType.ApparentPowerEffectiveNegative)
            };

            var results = new ConcurrentQueue<PQChannel>();
            var voltageChannels = rec.PQRecord.GetChannels(x => x.QuantityType == QuantityType.Voltage && x.PhaseType == PhaseType.Phase);
            var currentChannels = rec.PQRecord.GetChannels(x => x.QuantityType == QuantityType.Current && x.PhaseType == PhaseType.Phase);

            // Only per-phase channels of the reactive quantities are removed; the voltage and
            // current lists above and the totals used as input are kept.
            foreach (var quantity in tuples) rec.PQRecord.RemoveChannels(x => x.QuantityType == quantity.Item1 && x.PhaseType == PhaseType.Phase);

            var phaseCount = rec.GetPhaseCount();
            Parallel.ForEach(tuples, quantity =>
            {
                var P = rec.PQRecord.GetChannels(x => x.QuantityType == quantity.Item1 && x.PhaseType == PhaseType.Totals).FirstOrDefault()?.GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
                var S = rec.PQRecord.GetChannels(x => x.QuantityType == quantity.Item2 && x.PhaseType == PhaseType.Totals).FirstOrDefault()?.GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();

                if (P == null || S == null) return;

                var pFactor = (float)P.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();
                var sFactor = (float)S.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();

                // Phases are numbered from 1, and the first phase lacking voltage or current ends
                // the loop, so later phases get no channel.
                for (var i = 1; i <= phaseCount; i++)
                {
                    var U = voltageChannels.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == i)?.GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
                    var I = currentChannels.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == i)?.GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();

                    if (U == null || I == null) break;
                    var uFactor = (float)U.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();
                    var iFactor = (float)I.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();

                    var resultChannel = new PQChannel(new QuantityInfo(quantity.Item1, PhaseType.Phase, i, U.IntervalType))
                    {
                        ParentRecord = U.ParentChannel.ParentRecord
                    };
                    var result = new float[U.Length];
                    // Each sample is phase voltage times current times the reactive-to-apparent
                    // ratio of the totals, all in base units; e.g. 230 V, 10 A, 3000 var and 6000
                    // VA give 1150.
                    for (int j = 0; j < U.Length; j++) result[j] = (U[j] * uFactor * I[j] * iFactor * P[j] * pFactor) / (S[j] * sFactor);
                    // The result is labeled with the reactive total's prefix, and Rescale gets the
                    // inverse ratio, e.g. 0.001 for a ratio of 1000.
                    var demand = new PQMeasurement(U.IntervalType, new UnitInfo(PQConversion.GetDefaultUnit(quantity.Item1), PQConversion.GetUnitPrefixFromRatio(pFactor)), result);

                    demand.Rescale((1 / pFactor));
                    resultChannel.AddMeasurement(demand);
                    results.Enqueue(resultChannel);
                }
            });
            rec.PQRecord.AddChannels(results);
        }
    }
}
