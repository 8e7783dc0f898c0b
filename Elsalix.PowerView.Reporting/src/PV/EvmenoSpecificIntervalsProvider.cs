/*
 * Feeds the special Evmeno calculation. Each call to GetMeasurements rebuilds its series from the
 * wrapped record, while timestamps, flags and event groups are read straight from that record. The
 * criteria provider is kept as a settable property and no method here uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Evmeno;
using Elsalix.PowerView.Reporting.Evmeno.Page7;
using Elsalix.PowerView.V3.Common.Logic;

namespace Elsalix.PowerView.Reporting.PV
{
    /// <summary>
    /// Supplies the extra series for the special Evmeno check: 15-minute averaged frequency,
    /// the generated frequency measurement and the Page7 data. It never reports events.
    /// </summary>
    public class EvmenoSpecificIntervalsProvider : IIntervalsProvider
    {
        private readonly PQDataSingleRecord _singleRec;

        public EvmenoSpecificIntervalsProvider(PQDataSingleRecord singleRec, IPQCriteriaProvider criteriaProvider)
        {
            _singleRec = singleRec;
            CriteriaProvider = criteriaProvider;
        }

        public IEnumerable<IMeasurementInfo> GetMeasurements(bool includeFlaggedData)
        {
            // GetFrequencyData throws InvalidOperationException when the record has no 10-second
            // frequency measurement. The averaged copy keeps the source's interval type, unit and
            // parent channel, so only its values differ.
            PQMeasurement vsf1Measurement = GetFrequencyData(_singleRec.PQRecord);
            PQMeasurement freq15 = new PQMeasurement(vsf1Measurement.IntervalType, vsf1Measurement.UnitInfo, GetFreq15(vsf1Measurement));
	        freq15.ParentChannel = vsf1Measurement.ParentChannel;
	        List<IMeasurementInfo> list = 
                new List<IMeasurementInfo>
                           {
                               new PQMeasurementInfo(freq15),
                               new PQMeasurementInfo(GetFreq1(_singleRec))
                           };

            var phaseWiring = _singleRec.GetPhaseWiring();
            // Each Page7 item is cast to IPQMeasurement, so an item that does not implement it
            // throws InvalidCastException.
            list.AddRange(Page7Controller.GetData(_singleRec, phaseWiring).Select(x => new PQMeasurementInfo((IPQMeasurement)x)));
            return list;
        }

        public static PQMeasurement GetFrequencyData(PQRecord record)
        {
            return record.PQVoltageQualityData.Frequency10sIntervals.GetMeasurements(x => x.IntervalType == IntervalType.Interval_10_sec).First();
        }
        public static float[] GetFreq15(IPQMeasurement measurement)
        {
            float[] resultArr = new float[measurement.AsArray.Length];
            // The cast applies to 900.0 seconds before the integer division, so multiplier is 900
            // / 10 = 90, the number of 10-second values in 15 minutes.
            int multiplier = (int) TimeSpan.FromMinutes(15).TotalSeconds/10;
            // Averaging works on a copy, which leaves the input measurement's array untouched.
            Array.Copy(measurement.AsArray, resultArr, measurement.AsArray.Length);

            AvgProcessAlgorithm avgProcessAlgorithm = new AvgProcessAlgorithm();
            avgProcessAlgorithm.Proccess(multiplier, resultArr);
            return resultArr;
        }

        private static IPQMeasurement GetFreq1(PQDataSingleRecord record){
            VsfGenerator vsfGenerator = new VsfGenerator();
            // Only the first measurement the generator produces is used.
            return vsfGenerator.Get(record.PQRecord.PQVoltageQualityData.Frequency10sIntervals).PQMeasurements[0];
        }

        public IList<DateTime> GetTimestamps()
        {
            return _singleRec.PQTimeAxis.ActualDateTime;
        }

        public IEnumerable<PQEvent> GetEvents()
        {
            return Enumerable.Empty<PQEvent>();
        }

        public IEnumerable<int> GetFlags()
        {
            return _singleRec.PQRecord.Flags;
        }

        /// <summary>
        /// This method and the two below return null, not an empty sequence, when the record has no
        /// channel of that quantity type. Otherwise they use only the flags of that channel's first
        /// measurement.
        /// </summary>
        public IEnumerable<int> GetFlickerPstFlags()
        {
            var flickerPst = _singleRec.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.FlickerPst);
            return flickerPst == null ? null : flickerPst.PQMeasurements[0].Flags;
        }

        public IEnumerable<int> GetFlickerPltFlags()
        {
            var flickerPlt = _singleRec.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.FlickerPlt);
            return flickerPlt == null ? null : flickerPlt.PQMeasurements[0].Flags;
        }

        public IEnumerable<int> GetFreq10sFlags()
        {
            var freq10s = _singleRec.PQRecord.PQChannels.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Freq10Sec);
            return freq10s == null ? null : freq10s.PQMeasurements[0].Flags;
        }

        public IPQCriteriaProvider CriteriaProvider { get; set; }

        /// <summary>
        /// Event groups still come from the record, even though GetEvents always returns none.
        /// </summary>
        public IEnumerable<PQEvent> GetEventGroups()
        {
            return _singleRec.PQRecord.PQEventGroups;
        }

        
    }
}
