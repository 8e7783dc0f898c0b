/*
 * Adapts one PQ record to the intervals-provider interface. Measurements are produced lazily from
 * each channel of the record, and each one is wrapped in a PQMeasurementInfo. Timestamps are taken
 * from the record's time axis.
 */
using System.Collections.Generic;
using System.Reactive.Subjects;
using Elsalix.PowerView.PQ;
using System;

namespace Elsalix.PowerView.Reporting.LANRIMEX
{
    /// <summary>
    /// Simple adapter which presents the measurements of all channels of a single record as an IIntervalsProvider
    /// </summary>
    public class LanrimexFullIntervalsProvider : IIntervalsProvider
    {
        private readonly PQDataSingleRecord _singleRec;

        public LanrimexFullIntervalsProvider(PQDataSingleRecord singleRec)
        {
            _singleRec = singleRec;
        }

        public IEnumerable<IMeasurementInfo> GetMeasurements()
        {
            // Iteration is deferred, so the record's channels are walked only when a caller
            // enumerates the result, and again on each new enumeration.
            foreach (var channel in _singleRec.PQRecord.PQChannels)
            {
                // Channels whose measurement list is null add nothing, instead of throwing.
                if (channel.PQMeasurements != null)
                {
                    foreach (var recSingleMeasData in channel.PQMeasurements)
                    {
                        yield return GetMeasurement(recSingleMeasData);
                    }
                }
            }
        }

        /// <summary>
        /// A virtual hook, so a subclass can wrap each measurement in a different IMeasurementInfo
        /// without rewriting the channel walk.
        /// </summary>
        protected virtual IMeasurementInfo GetMeasurement(PQMeasurement pqRecSngMeasData)
        {
            return new PQMeasurementInfo(pqRecSngMeasData);
        }

        public IList<DateTime> GetTimestamps()
        {
            // Returns the list the time axis exposes.
            return _singleRec.PQTimeAxis.ActualDateTime;
        }

        public IEnumerable<PQEvent> GetEvents()
        {
            throw new NotImplementedException();
        }

        public int[] GetFlags(QuantityInfo qiInfo)
        {
            throw new NotImplementedException();
        }

        public IPQCriteriaProvider CriteriaProvider { get; }

        public IEnumerable<PQEvent> GetEventGroups()
        {
            throw new NotImplementedException();
        }
    }
}
