/*
 * Turns per-quantity power recordings of the generated direction into averaged demand series and
 * derives two percentage series from them. CalculateResults first runs every input through
 * Precalculate, which averages each series with the interval aggregator using a calculator picked
 * by quantity type, and keeps the whole list. It then returns the six generated quantities in a
 * fixed order, then a harmonic pollution series, then a load unbalance series when the wiring
 * supports it. The direction quantity used as the pollution divisor and the load unbalance switch
 * come in through the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.V3.Common.Calculator;
using Elsalix.PowerView.V3.Common.Mean;

namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
    class AvgDemandPrecalcGenerated : IAvgDemandPrecalc
    {
        private readonly IRecordIntervalAggregator _intervalAggregator;
        private readonly IHarmonicPollutionDirectionQuantity _pollutionDirectionQuantity;
        private readonly ILoadUnbalanceSupported _loadUnbalanceSupported;
        private readonly AverageCalculatorProvider _calculatorProvider = new AverageCalculatorProvider();

        public AvgDemandPrecalcGenerated(IRecordIntervalAggregator intervalAggregator,
            IHarmonicPollutionDirectionQuantity pollutionDirectionQuantity,
            ILoadUnbalanceSupported loadUnbalanceSupported)
        {
            _intervalAggregator = intervalAggregator;
            _pollutionDirectionQuantity = pollutionDirectionQuantity;
            _loadUnbalanceSupported = loadUnbalanceSupported;
        }

        /// <summary>
        /// The order here sets the order of the first six items CalculateResults returns.
        /// </summary>
        static IEnumerable<QuantityType> GetSupportedQuantityTypes()
        {
            return new[] {
                QuantityType.ActivePowerNegative,
                QuantityType.FundamentalActivePowerNegative,
                QuantityType.FundamentalReactivePowerInductiveNegative,
                QuantityType.FundamentalReactivePowerCapacitiveNegative,
                QuantityType.UnbalancedFundamentalApparentPowerNegative,
                QuantityType.ApparentReactivePowerNegative
            };
        }

        public IEnumerable<PQMeasurement> CalculateResults(IEnumerable<IPQMeasurement> measurements)
        {
            // ToList runs the lazy Precalculate once and gives the IList that GetHarmonicPollution
            // needs. Without it, each FirstOrDefault below would aggregate every input series
            // again.
            var results = Precalculate(measurements).ToList();

            foreach (var result in GetSupportedQuantityTypes())
            {
                // A quantity absent from the input yields null in its slot, so each type keeps a
                // fixed position instead of the sequence getting shorter.
                yield return results.FirstOrDefault(x => x.QuantityInfo.QuantityType == result);
            }

            // Null when either input series is missing. The list searched here holds every
            // precalculated input, not only the six types above.
            yield return GetHarmonicPollution(results);

            if (_loadUnbalanceSupported.IsSupported())
            {
                // Skipped rather than yielded as null when unsupported, so the sequence then has
                // seven items instead of eight.
                yield return GetLoadUnbalance(results);
            }
        }

        IEnumerable<PQMeasurement> Precalculate(IEnumerable<IPQMeasurement> measurements)
        {
            foreach (var measurement in measurements)
            {
                var qtype = measurement.QuantityInfo.QuantityType;
                // The aggregator combines the raw points into intervals using the calculator the
                // provider returns for this quantity type.
                var intervals = _intervalAggregator.GetInterval(measurement.AsArray, _calculatorProvider.GetCalculator(qtype));

                // The channel keeps the input's quantity info, which the later lookups by quantity
                // type rely on.
                var pqChannel = new PQChannel(measurement.QuantityInfo);

                pqChannel.AddMeasurement(new PQMeasurement(
                   measurement.IntervalType,
                   measurement.UnitInfo.Unit,
                   intervals.ToArray()));

                yield return pqChannel.PQMeasurements.FirstOrDefault();
            }
        }

        PQMeasurement GetHarmonicPollution(IList<PQMeasurement> results)
        {
            var ptot = results.FirstOrDefault(x =>
                x.QuantityInfo.QuantityType == QuantityType.ApparentReactivePowerNegative);
            var pdir = results.FirstOrDefault(x => x.QuantityInfo.QuantityType == _pollutionDirectionQuantity.Qtype);

            if (ptot == null || pdir == null)
                return null;

            // Each point is the non-fundamental apparent power (Sn) as a percentage of the direction
            // quantity, e.g. 5 over 50 gives 10.
            var pollution = new float[ptot.AsArray.Length];

            // pdir is read at the same positions, so it needs at least as many points as ptot.
            for (int i = 0; i < ptot.Length; i++)
                pollution[i] = (ptot[i] / pdir[i]) * 100;

            // The output is labelled as a one-minute percent series on the phase channel, whatever
            // the interval type of the inputs.
            var pqChannel = new PQChannel(new QuantityInfo(
                QuantityType.HarmonicPollutionNegative, PhaseType.Phase),
                new PQMeasurement(IntervalType.Interval1Min, Unit.Percent, pollution));

            return pqChannel.PQMeasurements.First();
        }

        PQMeasurement GetLoadUnbalance(IEnumerable<PQMeasurement> results)
        {
            var pgen = results.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.UnbalancedFundamentalApparentPowerNegative);
            // This quantity is not among the six returned types, but it is still found here
            // because results holds every input.
            var palg = results.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.FundamentalApparentPowerNegative);

            if (pgen == null || palg == null)
                return null;

            // Each point is the unbalanced fundamental apparent power as a percentage of the
            // fundamental apparent power, e.g. 30 over 60 gives 50.
            var fperGenerated = new float[pgen.AsArray.Length];

            for (int i = 0; i < pgen.Length; i++)
                fperGenerated[i] = (pgen[i] / palg[i]) * 100;

            var pqChannel = new PQChannel(new QuantityInfo(
                QuantityType.FundamentalTotalLoadUnbalanceNegative, PhaseType.Phase),
                new PQMeasurement(IntervalType.Interval1Min, Unit.Percent, fperGenerated));

            return pqChannel.PQMeasurements.First();
        }
    }
}
