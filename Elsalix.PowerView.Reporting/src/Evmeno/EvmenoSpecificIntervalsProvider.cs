/*
 * Serves one PQ record, held from construction, as an IIntervalsProvider. GetMeasurements returns
 * a 15-minute RMS of the record's 1-minute frequency series first, then a frequency measurement
 * from the VSF generator, then the Page7 controller data for the record's phase wiring.
 * Timestamps, flags and event groups are read from the same record, and individual events are
 * never returned.
 */
using Elsalix.PowerView.PQ.Calculator;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Logic;
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Reporting.Evmeno.MeasurementCalculators;

namespace Elsalix.PowerView.Reporting.Evmeno
{
    public class EvmenoSpecificIntervalsProvider : IIntervalsProvider
    {
        private readonly PQDataSingleRecord _singleRec;

        public EvmenoSpecificIntervalsProvider(PQDataSingleRecord singleRec, IPQCriteriaProvider criteriaProvider)
        {
            _singleRec = singleRec;
            CriteriaProvider = criteriaProvider;
        }

        public IEnumerable<IMeasurementInfo> GetMeasurements()
        {
            var freq = GetFrequencyData(_singleRec.PQRecord);
            // The smoothed series keeps the source's interval type, unit and parent channel, so
            // only the values differ from the 1-minute measurement.
            var freq15 = new PQMeasurement(freq.IntervalType, freq.UnitInfo, GetFreq15(freq)) { ParentChannel = freq.ParentChannel};
            var measurementsList = new List<IMeasurementInfo>
            {
                new PQMeasurementInfo(freq15),
                new PQMeasurementInfo(GetFreq1(_singleRec))
            };

            var phaseWiring = _singleRec.GetPhaseWiring();
            // The Page7 entries go after the two frequency entries, so those two always sit at
            // positions 0 and 1.
            measurementsList.AddRange(Page7.Page7Controller.GetData(_singleRec, phaseWiring).Select(x => new PQMeasurementInfo(x)));
            return measurementsList;
        }

        public static PQMeasurement GetFrequencyData(PQRecord record)
        {
            var freq =
                record.PQVoltageQualityData.Frequency10sIntervals.GetMeasurements(x => x.IntervalType == IntervalType.Interval1Min);
            // First throws InvalidOperationException when no 1-minute frequency measurement
            // exists, so callers need that interval type in the record.
            return freq.First();
        }

        public static float[] GetFreq15(IPQMeasurement measurement)
        {
            var freqBlocks15 = new float[measurement.AsArray.Length];
            // The cast binds to TotalSeconds before the division: 900.0 becomes 900, and 900 / 10
            // gives a window of 90.
            var intervals = (int)TimeSpan.FromMinutes(15).TotalSeconds / 10;
            // The processor works on a copy, so the measurement's own array is never handed to it.
            Array.Copy(measurement.AsArray, freqBlocks15, measurement.AsArray.Length);
            new ProcessAlgorithm(new RootMeanSquareCalc()).Process(intervals, freqBlocks15);
            return freqBlocks15;
        }

        private static IPQMeasurement GetFreq1(PQDataSingleRecord record)
        {
            var vsfGenerator = new VsfGenerator(record.GetPhaseWiring());
            // Only the first measurement that the generator builds from the 10-second frequency
            // data is used.
            return vsfGenerator.Get(record.PQRecord.PQVoltageQualityData.Frequency10sIntervals).PQMeasurements[0];
        }

        public IList<DateTime> GetTimestamps()
        {
            return _singleRec.PQTimeAxis.ActualDateTime;
        }

        public IEnumerable<PQEvent> GetEvents()
        {
            // Returns nothing here; grouped events are served by GetEventGroups.
            return Enumerable.Empty<PQEvent>();
        }

        public int[] GetFlags(QuantityInfo qInfo)
        {
            return _singleRec.FlagsProvider.GetFlags(qInfo);
        }
        public IPQCriteriaProvider CriteriaProvider { get; set; } 

        public IEnumerable<PQEvent> GetEventGroups()
        {
            return _singleRec.PQRecord.PQEventGroups;
        }
    }
}
