/*
 * Derives per-phase reactive energy channels from per-phase reactive power channels of the same
 * four quadrants, in the form ReactivePhaseDemandCalculator writes them, so those channels must
 * already be in the record. Existing per-phase energy channels are removed, the four pairs run in
 * parallel, and the results are queued and added once all pairs finish.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PQ.Calculator;

namespace Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.ThreeWireSpecific
{
    public class ReactivePhaseEnergyCalcualtor : IPostProcess
    {
        public void Process(PQData pqData)
        {
            foreach (var pq in pqData.PQDataRecords)
                Process(pq);
        }

        public void Process(PQDataSingleRecord rec)
        {
            // The interval duration divided by 3600; e.g. 600 gives 1/6, so a power sample of 1150
            // becomes about 191.7.
            var period = ((float)rec.PQRecordProperties.ActualSettingsUsed.IntervalDuration) / 3600;
            var tuples = new List<Tuple<QuantityType, QuantityType>>
            {
                Tuple.Create(QuantityType.ReactivePowerInductivePositive, QuantityType.FundamentalReactiveEnergyInductivePositive),
                Tuple.Create(QuantityType.ReactivePowerCapacitiveNegative, QuantityType.FundamentalReactiveEnergyCapacitiveNegative),
                Tuple.Create(QuantityType.ReactivePowerInductiveNegative, QuantityType.FundamentalReactiveEnergyInductiveNegative),
                Tuple.Create(QuantityType.ReactivePowerCapacitivePositive, QuantityType.FundamentalReactiveEnergyCapacitivePositive)
            };

            var results = new ConcurrentQueue<PQChannel>();
            foreach (var quantity in tuples) rec.PQRecord.RemoveChannels(x => x.QuantityType == quantity.Item2 && x.PhaseType == PhaseType.Phase);

            var phaseCount = rec.GetPhaseCount();
            Parallel.ForEach(tuples, quantity =>
            {
                var demand = rec.PQRecord.GetChannels(x => x.QuantityType == quantity.Item1 && x.PhaseType == PhaseType.Phase);

                // The first phase without a power channel or RmsAvg measurement stops the loop for
                // that quadrant.
                for (var i = 1; i <= phaseCount; i++)
                {
                    var P = demand.FirstOrDefault(x => x.QuantityInfo.PhaseNumber == i)?.GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).SingleOrDefault();
                    if (P == null) break;
                    var pFactor = (float)P.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();

                    var resultChannel = new PQChannel(new QuantityInfo(quantity.Item2, PhaseType.Phase, i, P.IntervalType))
                    {
                        ParentRecord = P.ParentChannel.ParentRecord
                    };
                    var result = new float[P.Length];
                    // Each power sample is converted to base units by its prefix ratio before the
                    // multiplication.
                    for (int j = 0; j < P.Length; j++) result[j] = (P[j] * pFactor) * period;
                    // Prefix handling matches the demand calculator: the power's prefix labels the
                    // unit, and Rescale gets the inverse ratio.
                    var energy = new PQMeasurement(P.IntervalType, new UnitInfo(PQConversion.GetDefaultUnit(quantity.Item2), PQConversion.GetUnitPrefixFromRatio(pFactor)), result);
                    energy.Rescale((1 / pFactor));
                    resultChannel.AddMeasurement(energy);
                    results.Enqueue(resultChannel);
                }
            });
            rec.PQRecord.AddChannels(results);
        }
    }
}
