/*
 * Reduces each incoming measurement to per-interval values and then emits the results in a fixed
 * order. The aggregator does the reduction, using an averaging calculator chosen by quantity type.
 * The results are the six supported quantity types, then harmonic pollution, then load unbalance
 * when the wiring supports it. Precalculate is lazy, but CalculateResults turns it into a list
 * once, so every later lookup reads the same aggregated results. A quantity that is missing from
 * the input still takes its slot as a null entry rather than being skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Calculator;
using Elsalix.PowerView.V3.Common.Mean;
namespace Elsalix.PowerView.Reporting.EnergyDemand.Logic
{
	internal class AvgDemandPrecalcConsumed:IAvgDemandPrecalc
	{
		/// <summary>
		/// Turns a measurement's raw value array into interval values, using whichever averaging
		/// calculator it is given.
		/// </summary>
		private readonly IRecordIntervalAggregator _intervalAggregator;
		/// <summary>
		/// Supplies the quantity type that harmonic pollution is divided by.
		/// </summary>
		private readonly IHarmonicPollutionDirectionQuantity _harmonicPollutionQuantity;
		private readonly ILoadUnbalanceSupported _loadUnbalanceSupported;
		/// <summary>
		/// Picks the averaging method for each quantity type; each instance of this class creates
		/// its own.
		/// </summary>
		private readonly AverageCalculatorProvider _calculatorProvider = new AverageCalculatorProvider();

		public AvgDemandPrecalcConsumed(IRecordIntervalAggregator intervalAggregator,
			IHarmonicPollutionDirectionQuantity harmonicPollutionQuantity,
			ILoadUnbalanceSupported loadUnbalanceSupported)
		{   
			_intervalAggregator = intervalAggregator;
			_harmonicPollutionQuantity = harmonicPollutionQuantity;
			_loadUnbalanceSupported = loadUnbalanceSupported;
		}

		/// <summary>
		/// The output has one entry per supported type, then harmonic pollution, then optionally
		/// load unbalance, so its position tells a consumer what each entry is.
		/// </summary>
		public IEnumerable<PQMeasurement> CalculateResults(IEnumerable<IPQMeasurement> measurements)
		{
			// The list is needed because the results are searched several times; a lazy sequence
			// would rerun the aggregation for each search.
			var results = Precalculate(measurements).ToList();

			foreach (var qType in GetSupportedQuantityTypes())
			{
                // SingleOrDefault returns null when the type was not in the input and throws if
                // two inputs have the same quantity type.
                yield return results.SingleOrDefault(x => x.QuantityInfo.QuantityType == qType);
			}

			// Always yielded, even as null, so the harmonic pollution entry keeps its position.
			yield return GetHarmonicPollution(results);


		    if (_loadUnbalanceSupported.IsSupported())
		    {
		        yield return GetLoadUnbalance(results);
		    }
		}
        
        private static IEnumerable<QuantityType> GetSupportedQuantityTypes()
		{
			return new[]
				{
					QuantityType.ActivePowerPositive,
					QuantityType.FundamentalActivePowerPositive,
					QuantityType.FundamentalReactivePowerInductivePositive,
					QuantityType.FundamentalReactivePowerCapacitivePositive,
                    QuantityType.UnbalancedFundamentalApparentPowerPositive,
                    QuantityType.ApparentReactivePowerPositive,
                };
		}

		/// <summary>
		/// Each measurement is wrapped in a new channel so that the returned measurement carries
		/// the input's quantity info, which the lookups above match on.
		/// </summary>
		private IEnumerable<PQMeasurement> Precalculate(IEnumerable<IPQMeasurement> measurements)
		{   
			foreach (var measurement in measurements)
			{
				QuantityType qType = measurement.QuantityInfo.QuantityType;

				var intervalInfo = _intervalAggregator.GetInterval(measurement.AsArray, _calculatorProvider.GetCalculator(qType));
				var pqChannel = new PQChannel(measurement.QuantityInfo);
				pqChannel.AddMeasurement(new PQMeasurement(measurement.IntervalType, measurement.UnitInfo, intervalInfo.ToArray()));
				yield return pqChannel.PQMeasurements.FirstOrDefault();
			}
		}

        /// <summary>
        /// Harmonic pollution per interval is ApparentReactivePowerPositive divided by the
        /// configured quantity, times 100; for example, 12 / 400 * 100 gives 3 %. Returns null if
        /// either input is missing.
        /// </summary>
        private PQMeasurement GetHarmonicPollution(IList<PQMeasurement> results)
        {
            var v = results.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.ApparentReactivePowerPositive);
            var action = results.FirstOrDefault(x => x.QuantityInfo.QuantityType == _harmonicPollutionQuantity.Qtype);

            if (v == null || action == null)
            {
                return null;
            }

            // The output is sized from the numerator, so the denominator must have at least as
            // many values.
            var floats = new float[v.AsArray.Length];
            for (int i = 0; i < v.Length; i++)
            {
                floats[i] = v[i] / action[i] * 100;
            }

            var chanel = new PQChannel(
               new QuantityInfo(
                  QuantityType.HarmonicPollutionPositive,
                  PhaseType.Totals),
               new PQMeasurement(
                  IntervalType.RmsAvgAgg,
                  Unit.Percent,
                  floats));
            // The measurement is taken back from the channel so that it is linked to the totals
            // quantity info.
            return chanel.PQMeasurements.First();
        }

        /// <summary>
        /// Load unbalance percentage per interval is the unbalanced fundamental apparent power divided by the fundamental apparent power,
        /// times 100. For example, 30 / 600 * 100 gives 5 %. Returns null if either is missing.
        /// </summary>
        private PQMeasurement GetLoadUnbalance(IList<PQMeasurement> results)
        {
            // The fundamental apparent power is not in the supported list, so it is only found when the
            // input measurements include it.
            var su = results.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.UnbalancedFundamentalApparentPowerPositive);
            var sTotal = results.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.FundamentalApparentPowerPositive);
            if ((su == null) || (sTotal == null))
            {
                return null;
            }

            // The output is sized from the unbalanced power, so the total must have at least as
            // many intervals.
            var floats = new float[su.AsArray.Length];
            for (var i = 0; i < su.Length; i++)
            {
                floats[i] = su[i] / sTotal[i] * 100;
            }

            var chanel = new PQChannel(
                new QuantityInfo(
                    QuantityType.FundamentalTotalLoadUnbalancePositive,
                    PhaseType.Totals),
                new PQMeasurement(
                    IntervalType.RmsAvgAgg,
                    Unit.Percent,
                    floats));
            return chanel.PQMeasurements.First();
        }
    }
}
