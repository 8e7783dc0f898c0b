/*
 * Adds net active and net reactive power channels to a record that lacks them, built from
 * directional power totals. Each quantity is computed only if neither of its two sum channels
 * exists yet, and only when every input is a single RmsAvg totals measurement; otherwise the
 * record is left unchanged for that quantity. Inputs with different unit prefixes are brought to
 * the largest prefix before subtracting, and SumFinite leaves non-finite samples out of each sum.
 */
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.PQ.Calculator.MeasurementCalculator.NetPower
{
    public class NetPowerCalculator
    {
        public void Process(PQDataSingleRecord pqData)
        {
            // Either sum channel being present counts as done, so a second call, or data that
            // carries its own sums, is left as is.
            if (!pqData.PQRecord.GetChannels(x => x.QuantityInfo.QuantityType == QuantityType.ActivePowerSumPositive || x.QuantityInfo.QuantityType == QuantityType.ActivePowerSumNegative).Any())
                CalculateActivePowers(pqData);

            if (!pqData.PQRecord.GetChannels(x => x.QuantityInfo.QuantityType == QuantityType.ReactivePowerSumNegative || x.QuantityInfo.QuantityType == QuantityType.ReactivePowerSumPositive).Any())
                CalculateReactivePowers(pqData);
        }

        /// <summary>
        /// Net reactive power per sample is inductive plus capacitive positive minus inductive plus
        /// capacitive negative; if any of the four inputs is missing, nothing is added.
        /// </summary>
        private static void CalculateReactivePowers(PQDataSingleRecord pqData)
        {
            var rIndPos = GetMeasurement(pqData, QuantityType.ReactivePowerInductivePositive);
            if (rIndPos == null) return;
            var p1 = (float)rIndPos.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();

            var rCapPos = GetMeasurement(pqData, QuantityType.ReactivePowerCapacitivePositive);
            if (rCapPos == null) return;
            var p2 = (float)rCapPos.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();

            var rIndNeg = GetMeasurement(pqData, QuantityType.ReactivePowerInductiveNegative);
            if (rIndNeg == null) return;
            var p3 = (float)rIndNeg.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();

            var rCapNeg = GetMeasurement(pqData, QuantityType.ReactivePowerCapacitiveNegative);
            if (rCapNeg == null) return;
            var p4 = (float)rCapNeg.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();

            // Each quadrant is brought to the largest prefix ratio before summing; e.g. a value of
            // 2 with prefix ratio 1, where the largest is 1000, is added as 0.002.
            var factor = EnumerableHelper.Max(new float[] { p1, p2, p3, p4 });
            // Several inputs may share the largest ratio; the first one in this order supplies the
            // unit.
            var unitInfo = new[] { rIndPos, rCapPos, rIndNeg, rCapNeg }.First(m => (float)m.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix() == factor).UnitInfo;
            // The output length comes from rCapNeg, and the other three are read at the same
            // indices, so they must be at least that long.
            var doubles = new float[rCapNeg.Length];

            var sum = new SumFinite();
            for (var i = 0; i < rCapNeg.Length; i++)
            {
                // Resetting to NaN for each sample keeps a sample NaN when all four terms are
                // non-finite; any finite term starts the sum from zero, e.g. 5, NaN, 2 and 1 at
                // ratio 1 give 5 - 2 - 1 = 2.
                sum.Init(float.NaN);
                doubles[i] = sum
                    .Add((rIndPos[i] * p1) / factor)
                    .Add((rCapPos[i] * p2) / factor)
                    .Add((-rIndNeg[i] * p3) / factor)
                    .Add((-rCapNeg[i] * p4) / factor).GetResult;
            }

            // The unit is copied from the measurement with the largest prefix, matching the scale
            // of the values.
            var pq = new PQMeasurement(IntervalType.RmsAvg, unitInfo, doubles);

            var net = new PQChannel(new QuantityInfo(QuantityType.ReactivePowerSumPositive, PhaseType.Totals, 0));
            net.AddMeasurement(pq);
            pqData.PQRecord.PQChannels.Add(net);

            // The negative-sum channel holds the same values as the positive-sum one, but through
            // GetUniqueDeepCopy rather than the same measurement instance.
            var netSum = new PQChannel(new QuantityInfo(QuantityType.ReactivePowerSumNegative, PhaseType.Totals, 0));
            netSum.AddMeasurement(pq.GetUniqueDeepCopy());
            pqData.PQRecord.PQChannels.Add(netSum);
        }

        /// <summary>
        /// SingleOrDefault returns null when nothing matches, which callers treat as missing input,
        /// and throws when more than one matches.
        /// </summary>
        private static PQMeasurement GetMeasurement(PQDataSingleRecord pqData, QuantityType quantityType) =>
            pqData.PQRecord.GetMeasurements(x => x.QuantityInfo.QuantityType == quantityType && x.IntervalType == IntervalType.RmsAvg && x.QuantityInfo.PhaseType == PhaseType.Totals).SingleOrDefault();

        /// <summary>
        /// Net active power is positive minus negative per sample; e.g. 3 with ratio 1000 and 500
        /// with ratio 1 give a factor of 1000 and 3 - 0.5 = 2.5 in the positive input's unit.
        /// </summary>
        private static void CalculateActivePowers(PQDataSingleRecord pqData)
        {
            var p1 = pqData.PQRecord
                .GetMeasurements(x => x.QuantityInfo.QuantityType == QuantityType.ActivePowerPositive && x.IntervalType == IntervalType.RmsAvg && x.QuantityInfo.PhaseType == PhaseType.Totals)
                .SingleOrDefault();
            if (p1 == null) return;

            var p2 = pqData.PQRecord
                .GetMeasurements(x => x.QuantityInfo.QuantityType == QuantityType.ActivePowerNegative && x.IntervalType == IntervalType.RmsAvg && x.QuantityInfo.PhaseType == PhaseType.Totals)
                .SingleOrDefault();
            if (p2 == null) return;

            var r1 = (float)p1.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();
            var r2 = (float)p2.UnitInfo.UnitPrefix.GetRatioFromUnitPrefix();
            var factor = EnumerableHelper.Max(new float[] { r1, r2 });
            var doubles = new float[p2.Length];
            var sum = new SumFinite();
            for (var i = 0; i < p2.Length; i++)
            {
                sum.Init(float.NaN);
                doubles[i] = sum.Add((p1[i] * r1) / factor).Add((-p2[i] * r2) / factor).GetResult;
            }

            // When both ratios are equal, the positive input's unit is used.
            var pq = new PQMeasurement(IntervalType.RmsAvg, r1 == factor ? p1.UnitInfo : p2.UnitInfo, doubles);

            var net = new PQChannel(new QuantityInfo(QuantityType.ActivePowerSumPositive, PhaseType.Totals, 0));
            net.AddMeasurement(pq);
            pqData.PQRecord.PQChannels.Add(net);

            var netSum = new PQChannel(new QuantityInfo(QuantityType.ActivePowerSumNegative, PhaseType.Totals, 0));
            netSum.AddMeasurement(pq.GetUniqueDeepCopy());
            pqData.PQRecord.PQChannels.Add(netSum);
        }
    }
}
