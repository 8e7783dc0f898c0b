/*
 * Wraps another intervals provider and passes through its timestamps, events and criteria. For
 * each measurement it returns a copy in which every sample whose time falls inside any event span
 * is set to NaN. Event spans are mapped to index ranges on a time axis by DateTimeSearch.
 * GetIndexesToFilter computes that set of indexes once and reuses it for every measurement.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Elsalix.PowerView.PQ
{
    public class EventFilteredIntervalsProvider : IIntervalsProvider
    {
        private readonly IIntervalsProvider _sourceProvider;
        private readonly DateTime[] _timeAxis;
        private IEnumerable<PQEvent> _events;
        private List<int> indexes;

        public IEnumerable<int> GetFlags()
        {
            throw new NotImplementedException();
        }

        public IPQCriteriaProvider CriteriaProvider
        {
            get { return _sourceProvider.CriteriaProvider; }
        }

        public IEnumerable<PQEvent> GetEventGroups()
        {
            throw new NotImplementedException();
        }

        public EventFilteredIntervalsProvider(IIntervalsProvider source, DateTime[] time)
        {
            throw new NotImplementedException("This is not yet implemented for Freq10s intervals");
        }

        public IList<DateTime> GetTimestamps()
        {
            return _sourceProvider.GetTimestamps();
        }

        public IEnumerable<IMeasurementInfo> GetMeasurements(bool includeFlaggedData)
        {
            foreach (IMeasurementInfo measInfo in _sourceProvider.GetMeasurements(true))
            {
                float[] data = new float[measInfo.Data.Count];
                // The source values are copied, so setting NaN below leaves the source measurement
                // unchanged.
                measInfo.Data.CopyTo(data, 0);

                foreach (int i in GetIndexesToFilter(measInfo, _timeAxis))
                {
                    data[i] = float.NaN;
                }
                yield return new MeasurementInfo(data, measInfo.QuantityInfo, measInfo.IntervalType, measInfo.UnitInfo);
            }
            List<PQEvent> eventsList = new List<PQEvent>(_events);
            eventsList.Sort(new SingleEventStartTimeComparer());
        }

        public IEnumerable<PQEvent> GetEvents()
        {
            return _sourceProvider.GetEvents();
            
        }

        /// <summary>
        /// Locates timestamps in an ascending time axis by guessing a position from the time's
        /// linear share of the whole span and then stepping until the neighbouring values bracket
        /// the time.
        /// </summary>
        private class DateTimeSearch
        {
            private readonly DateTime[] _dateTime;
            private readonly double _totalSeconds;
            private readonly DateTime _startTime;
            private readonly DateTime _endTime;

            public DateTimeSearch(DateTime[] dateTime)
            {
                _dateTime = dateTime;
                if(_dateTime.Length > 0)
                {
                    _startTime = dateTime[0];
                    _endTime = dateTime[dateTime.Length - 1];

                    _totalSeconds = (_endTime - _startTime).TotalSeconds;
                }
            }

            /// <summary>
            /// Returns the last index whose time is at or before the given time, or -1 if the time
            /// precedes the first entry. With an axis of 0 s, 10 s, 20 s and 30 s and a time of 14
            /// s, the estimate is round(14/30*4) = 2, and stepping back past 20 s gives index 1.
            /// </summary>
            public int GetFirstLowerIndex(DateTime time)
            {
                int estimation = GetEstimate(time);
                while (estimation < _dateTime.Length - 1 && _dateTime[estimation] < time)
                {
                    estimation++;
                }
                while (estimation > 0 && _dateTime[estimation] > time)
                {
                    estimation--;
                }

                if (_dateTime[estimation] <= time)
                    return estimation;
                
                return -1;
            }

            /// <summary>
            /// Returns the first index whose time is at or after the given time, or -1 if the time
            /// is past the last entry. For 14 s on the axis 0 s, 10 s, 20 s and 30 s, the estimate
            /// 2 steps back to 1 and then forward again to 2.
            /// </summary>
            public int GetFirstHigherIndex(DateTime time)
            {
                int estimation = GetEstimate(time);

                while (estimation > 0 && _dateTime[estimation] > time)
                {
                    estimation--;
                }

                while (estimation < _dateTime.Length - 1 && _dateTime[estimation] < time)
                {
                    estimation++;
                }

                if (_dateTime[estimation] >= time)
                    return estimation;

                return -1;
            }

            private int GetEstimate(DateTime time)
            {
                // The guess is clamped into the array bounds, and the callers' stepping loops
                // correct any error in it.
                int estimation = (int) Math.Round((time - _startTime).TotalSeconds/_totalSeconds*_dateTime.Length);
                if (estimation >= _dateTime.Length)
                    estimation = _dateTime.Length - 1;
                else if (estimation < 0)
                    estimation = 0;
                
                return estimation;
            }
        }

        private IEnumerable<int> GetIndexesToFilter(IMeasurementInfo measInfo, DateTime[] time)
        {
            // The index list is built on the first call only, so the events and the time axis must
            // not change afterwards.
            if(indexes == null)
            {
                // A bit mask merges overlapping events without adding an index twice and keeps the
                // final list in ascending order.
                BitArray indexesMask = new BitArray(time.Length, false);
                DateTimeSearch searcher = new DateTimeSearch(time);
                foreach (PQEvent e in _events)
                {
                    int indexFirstLowerOrEqual = searcher.GetFirstLowerIndex(e.StartTime);
                    if (indexFirstLowerOrEqual < time.Length)
                    {
                        // An event that starts before the first timestamp is clamped to begin at
                        // index 0.
                        if (indexFirstLowerOrEqual < 0)
                            indexFirstLowerOrEqual = 0;
                        
                        int indexFirstHigherOrEqual = searcher.GetFirstHigherIndex(e.EndTime);

                        // Events that start within the axis but end after the last timestamp are
                        // clamped to the last index.
                        if (indexFirstHigherOrEqual < 0 && e.StartTime <= time[time.Length - 1])
                            indexFirstHigherOrEqual = time.Length - 1;

                        // An event that starts after the last timestamp still has a negative index
                        // here, so it marks nothing.
                        if (indexFirstHigherOrEqual >= 0)
                        {
                            if (indexFirstHigherOrEqual >= time.Length)
                                indexFirstHigherOrEqual = time.Length-1;

                            // Both ends are inclusive, so every sample from the one at or before
                            // the start to the one at or after the end is hidden.
                            for (int i = indexFirstLowerOrEqual; i <= indexFirstHigherOrEqual; i++)
                            {
                                indexesMask[i] = true;
                            }
                        }
                    }
                }

                indexes = new List<int>();
                for (int i = 0; i < indexesMask.Length; i++)
                {
                    if(indexesMask[i])
                    {
                        indexes.Add(i);
                    }
                }
            } 

            return indexes;
        }
    }
}
