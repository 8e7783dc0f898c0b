/*
 * Builds a Frequency15MinOver10sDetailed channel from a record's 10-second frequency data. The
 * values come from EvmenoSpecificIntervalsProvider.GetFreq15 and can be thinned to every 30th
 * value, capped at the record's time-axis length. They are then written as the deviation from the
 * record's nominal frequency, once as an absolute value and once in percent.
 */
using System;
using System.Data;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.Reporting.Evmeno.MeasurementCalculators
{
    /// <summary>
    /// Helps to transform F10s to F15/10s
    /// </summary>
    public class F15Over10SGenerator
    {
        #region Fields

        private readonly PhaseWiring _wiring;

        #endregion

        #region Init

        public F15Over10SGenerator(PhaseWiring wiring)
        {
            _wiring = wiring;
        }

        #endregion

        #region Public method

        /// <summary>
        /// Transform all F10s to F15/10s.
        /// </summary>
        /// <param name="record">Record holding the frequency data</param>
        /// <param name="aggregate">If true, takes every 30th value, limited to the length of the time axis.
        /// If false, takes all values</param>
        public PQChannel Get(PQRecord record, bool aggregate)
        {
            PQMeasurement f10SChannel = EvmenoSpecificIntervalsProvider
                .GetFrequencyData(record);

            // Keeps indices 0, 30, 60 and so on; for 95 input values that leaves four, at indices
            // 0, 30, 60 and 90.
            Func<float, int, bool> filter = (x, i) => i % 30 == 0;
            if (!aggregate)
            {
                filter = (x, i) => true;
            }

            // The Where queries are deferred, so this sequence is enumerated once for each
            // measurement built below.
            var f15OverValues = EvmenoSpecificIntervalsProvider.GetFreq15(f10SChannel)
                .Where(filter);

            // This index counts the already thinned values, so with a time axis of length 3 only
            // the first three of those four remain.
            if (aggregate)
            {
                f15OverValues = f15OverValues.Where(
                    (x, i) => i < record.ParentPQDataSingleRecord.PQTimeAxis.ActualDateTime.Length);
            }

            var channel = new PQChannelBuilder(_wiring)
                .StartBuilding()
                .WithQuantityType(QuantityType.Frequency15MinOver10sDetailed)
                .WithPhaseType(f10SChannel.QuantityInfo.PhaseType)
                .WithPhaseNumber(f10SChannel.QuantityInfo.PhaseNumber)
                .Build();

            // With a nominal frequency of 50, a value of 50.05 gives 0.05 in the absolute
            // measurement and 0.1 in the percent one.
            var nominalFrequency = record.ParentPQDataSingleRecord.PQRecordProperties.ActualSettingsUsed.NominalFrequency;
            var f15Measurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.Undefined)
                .WithQuantityType(QuantityType.Frequency15MinOver10sDetailed)
                .WithDefaultUnit()
                .WithData(f15OverValues.Select(x => x - (float)nominalFrequency)
                    .ToArray())
                .Build();

            var f15OverPercent = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.Interval1Sec)
                .WithQuantityType(QuantityType.Frequency15MinOver10sDetailed)
                .WithUnit(Unit.Percent)
                .WithData(f15OverValues
                    .Select(x => (x - (float)nominalFrequency) / (float)nominalFrequency * 100f)
                    .ToArray())
                .Build();

            channel.AddMeasurement(f15Measurement);
            channel.AddMeasurement(f15OverPercent);
            return channel;
        }

        #endregion
    }
}
