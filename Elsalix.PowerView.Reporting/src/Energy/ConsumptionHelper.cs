/*
 * Builds one record's energy series for a report. It picks the active-energy channel that fits the
 * energy direction and the record's phase wiring, then takes that channel's first RmsAvg
 * measurement. The aggregator sums the measurement's samples into report intervals, and the sums
 * are rescaled to the requested unit prefix. Consumption is the only public entry point; the two
 * private methods only choose the channel. A missing channel or measurement gives an empty result
 * rather than an error, while a measurement in a different base unit throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.V3.Common.Mean;
using EnergyDirection = Elsalix.PowerView.Reporting.Common.EnergyDirection;

namespace Elsalix.PowerView.Reporting.Energy
{
    public class ConsumptionHelper
    {
        private readonly RecordIntervalAggregator _recordIntervalAggregator;
        private readonly EnergyRecordInfo _recordInfo;
        private readonly TimeSpan _reportInterval;
        private readonly UnitInfo _unit;
        private readonly EnergyDirection _energyDirection;
        /// <summary>
        /// Fixed at construction to accept only RmsAvg measurements; Consumption uses the first
        /// measurement of the channel that passes it.
        /// </summary>
        private readonly Predicate<PQMeasurement> _measurementPredicate;

        public ConsumptionHelper(RecordIntervalAggregator recordIntervalAggregator, EnergyRecordInfo recordInfo,
            TimeSpan reportInterval, UnitInfo unit, EnergyDirection energyDirection)
        {
            _recordIntervalAggregator = recordIntervalAggregator;
            _recordInfo = recordInfo;
            _reportInterval = reportInterval;
            _unit = unit;
            _energyDirection = energyDirection;
            _measurementPredicate = measurement => measurement.IntervalType == IntervalType.RmsAvg;
        }

        public EnergyChannelResultInfo Consumption()
        {
            var channel = ExtractActiveEnergyPositiveChannel();

            // Both empty cases return the same shape: a placeholder measurement with the default
            // IntervalType, no values and an empty time line. Callers can therefore loop over the
            // result without a null check.
            if (channel == null)
            {
                return new EnergyChannelResultInfo(_recordInfo, new PQMeasurement(default(IntervalType)),
                    new List<float>(), _reportInterval, new DateTime[0]);
            }

            var measurement = channel.PQMeasurements.FirstOrDefault(x => _measurementPredicate.Invoke(x));

            if (measurement == null)
            {
                return new EnergyChannelResultInfo(_recordInfo, new PQMeasurement(default(IntervalType)),
                    new List<float>(), _reportInterval, new DateTime[0]);
            }

            // Only the base unit has to match here; a differing prefix is not an error and is
            // converted further down.
            if (measurement.UnitInfo.Unit != _unit.Unit)
            {
                throw new InvalidOperationException("Incompatible Units");
            }

            // The time line is read from the aggregator and passed on as OriginalDateTime beside
            // the interval sums.
            var originalTimeLine = _recordIntervalAggregator.GetTimeLine();

            // Each output element is the sum of the raw samples that the aggregator places in one
            // report interval.
            var array = _recordIntervalAggregator.GetInterval(measurement.AsArray, new SumCalc());

            var sourceUnitInfo = measurement.UnitInfo;
            var targetUnitPrefix = _unit.UnitPrefix;

            // The scaled values overwrite the summed array in place, so the returned Result
            // already carries the target prefix.
            if (sourceUnitInfo.UnitPrefix != targetUnitPrefix)
            {
                var scaler = new BasicScaler();
                for (var i = 0; i < array.Length; i++)
                {
                    array[i] = scaler.ChangePrefix(sourceUnitInfo.UnitPrefix, array[i], targetUnitPrefix);
                }
            }

            return new EnergyChannelResultInfo(_recordInfo, measurement, array, _reportInterval,
                originalTimeLine);
        }

        /// <summary>
        /// Despite its name, this returns the negative active-energy channel when the direction is
        /// Generated; the choice is made in GetWiringFunc.
        /// </summary>
        private PQChannel ExtractActiveEnergyPositiveChannel()
        {
            var wiring = _recordInfo.Record.PQRecordProperties.ActualSettingsUsed.PhaseWiring;
            var channels = _recordInfo.Record.PQRecord.PQChannels;
            var predicate = GetWiringFunc(wiring);

            return channels.FirstOrDefault(predicate);
        }

        private Func<PQChannel, bool> GetWiringFunc(PhaseWiring connection)
        {
            QuantityType qType;
            // Generated selects the negative active-energy quantity; any other direction selects
            // the positive one.
            if (_energyDirection == EnergyDirection.Generated)
            {
                qType = QuantityType.ActiveEnergyNegative;
            }
            else
            {
                qType = QuantityType.ActiveEnergyPositive;
            }

            // The default rule takes the channel holding the totals over all phases. For OneWire
            // wiring the rule below replaces it and matches phase 1 of the same quantity instead.
            Func<PQChannel, bool> function = x => x.QuantityInfo.QuantityType == qType && x.QuantityInfo.PhaseType == PhaseType.Totals;

            if (connection == PhaseWiring.OneWire)
            {
                function = x => x.QuantityInfo.QuantityType == qType && x.QuantityInfo.PhaseType == PhaseType.Phase && x.QuantityInfo.PhaseNumber == 1;
            }

            return function;
        }
    }
}
