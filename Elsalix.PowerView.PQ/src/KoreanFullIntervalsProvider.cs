/*
 * Exposes a single record's measurements as IMeasurementInfo objects, walking every channel of the
 * record in order and yielding one wrapper per measurement; subclasses can change the wrapper
 * through GetMeasurement.
 */
namespace Elsalix.PowerView.PQ
{
    using System;
    using System.Collections.Generic;

    public class KoreanFullIntervalsProvider : IIntervalsProvider
    {
        private readonly PQDataSingleRecord _singleRec;

        public KoreanFullIntervalsProvider(PQDataSingleRecord singleRec)
        {
            _singleRec = singleRec;
        }

        /// <summary>
        /// Iterator: nothing is read until enumeration, and each enumeration walks the channels
        /// again and creates new info objects. Channels whose measurement list is null are skipped.
        /// </summary>
        public IEnumerable<IMeasurementInfo> GetMeasurements()
        {
            foreach (PQChannel channel in _singleRec.PQRecord.PQChannels)
            {
                if (channel.PQMeasurements != null)
                {
                    foreach (PQMeasurement pqRecSngMeasData in channel.PQMeasurements)
                    {
                        yield return GetMeasurement(pqRecSngMeasData);
                    }
                }
            }
        }

        /// <summary>
        /// Override to wrap each measurement in another IMeasurementInfo type; the default is
        /// PQMeasurementInfo.
        /// </summary>
        protected virtual IMeasurementInfo GetMeasurement(PQMeasurement pqRecSngMeasData)
        {
            return new PQMeasurementInfo(pqRecSngMeasData);
        }

        public IList<DateTime> GetTimestamps()
        {
            throw new NotImplementedException();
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
