/*
 * Works through every record separately. The harmonic channels of the type are gathered once, and
 * the fundamental of each phase is looked up among them. Each channel's HarmAvg and HarmMax series
 * then get a percent series, added to that channel in place.
 */
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PQ.Calculator
{
    /// <summary>
    /// Adds the harmonics of one quantity in percent of the fundamental (harmonic 1 of the same
    /// phase and interval type), where a record holds them only as absolute values.
    /// </summary>
    public class HarmonicsCalculator
    {
        private readonly QuantityType _harmonicType;

        public HarmonicsCalculator(QuantityType harmonicType)
        {
            _harmonicType = harmonicType;
        }

        public void PostProcess(PQData pqData)
        {
            foreach (var pqRecord in pqData.PQDataRecords.Select(r => r.PQRecord).Where(r => r != null))
            {
                // Channels with harmonic number 0 or below are left out, so they neither get
                // percentages nor serve as a fundamental.
                var harmonics = pqRecord.GetChannels(_harmonicType).Where(c => c.QuantityInfo.HarmonicNumber > 0).ToList();
                foreach (var channel in harmonics)
                {
                    var info = channel.QuantityInfo;
                    var fundamental = harmonics.FirstOrDefault(c => c.QuantityInfo.HarmonicNumber == 1
                                                                    && c.QuantityInfo.PhaseType == info.PhaseType
                                                                    && c.QuantityInfo.PhaseNumber == info.PhaseNumber);
                    if (fundamental == null)
                    {
                        continue;
                    }
                    // The fundamental itself is processed too and gets 100 wherever its value
                    // isn't 0.
                    AddPercent(channel, fundamental, IntervalType.HarmAvg, IntervalType.HarmAvgPerc);
                    AddPercent(channel, fundamental, IntervalType.HarmMax, IntervalType.HarmMaxPerc);
                }
            }
        }

        private static void AddPercent(PQChannel channel, PQChannel fundamental, IntervalType absolute, IntervalType percent)
        {
            var values = channel.FindMeasurement(absolute);
            var reference = fundamental.FindMeasurement(absolute);
            // A percent series already present is kept, and a length mismatch skips only that one
            // series.
            if (values == null || reference == null || values.Length != reference.Length || channel.FindMeasurement(percent) != null)
            {
                return;
            }
            var result = new float[values.Length];
            for (int i = 0; i < result.Length; i++)
            {
                // A zero fundamental gives 0 rather than a division by zero. A 5th harmonic of
                // 11.5 over a fundamental of 230 gives 5.
                result[i] = reference[i] == 0 ? 0 : values[i] / reference[i] * 100f;
            }
            channel.PQMeasurements.Add(new PQMeasurement(percent, Unit.Percent, result));
        }
    }
}
