/*
 * Supplies one record's measurement series and events for quality analysis and plotting.
 * GetMeasurements walks the record's channels in parallel, dropping channels outside the target
 * phases and redundant frequency channels. It wraps each measurement either whole or as a copy
 * filtered by interval flags. When the record holds separate 10 s frequency intervals, their first
 * measurement replaces all frequency channels and is added after the parallel pass.
 * MeasurementFlagTimes gives each value its timestamp and covered time range for the flag check,
 * storing the Flicker PLT grouping on the measurement itself.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;
using ArrayExtensions = Elsalix.PowerView.Common.ArrayExtensions;

namespace Elsalix.PowerView.PQ
{
    public class FullIntervalsProvider : IIntervalsProvider, IPlottableIntervalsProvider
    {
        #region Fields
        
        protected readonly PQDataSingleRecord SingleRec;
        public IPQCriteriaProvider CriteriaProvider { get; }
        IEnumerable<PQEvent> IIntervalsProvider.GetEventGroups() => SingleRec.PQRecord.PQEventGroups;

        /// <summary>
        /// Decides from a flag and the interval's time range whether a flagged value is dropped; it
        /// is consulted only when _includeFlaggedData is false.
        /// </summary>
        protected readonly IFlagIntervalChecker _flagIntervalChecker;
        protected readonly ITargetPhaseType _targetPhaseType;
        /// <summary>
        /// Holds no state of its own; the Flicker PLT index it computes is stored on the
        /// measurement.
        /// </summary>
        private readonly MeasurementFlagTimes _flagTimes = new MeasurementFlagTimes();
        /// <summary>
        /// True, the default, wraps measurements whole; false routes them through
        /// GetMeasurementFlagged.
        /// </summary>
        protected readonly bool _includeFlaggedData;
        
        #endregion
        #region Constructors

        public FullIntervalsProvider(PQDataSingleRecord singleRec, IPQCriteriaProvider criteriaProvider, 
            IFlagIntervalChecker flagIntervalChecker,
            ITargetPhaseType targetPhaseType, bool includeFlaggedData = true)
        {
            SingleRec = singleRec;
            CriteriaProvider = criteriaProvider;
            _flagIntervalChecker = flagIntervalChecker;
            _targetPhaseType = targetPhaseType;
            _includeFlaggedData = includeFlaggedData;
        }

        #endregion

        public IList<DateTime> GetTimestamps()
        {
            return SingleRec.PQTimeAxis.ActualDateTime;
        }

        public int[] GetFlags(QuantityInfo qInfo)
        {
            return SingleRec.FlagsProvider.GetFlags(qInfo);
        }

        public class MeasurementFlagTimes
        {
            /// <summary>
            /// Returns the stamp at index from the 10 s axis for 10 s series, otherwise from the
            /// measurement's own Times.
            /// </summary>
            public DateTime GetTime(PQMeasurement pqRecSngMeasData, int index)
            {
                var startTime = Is10sSeries(pqRecSngMeasData)
                            ? pqRecSngMeasData.ActualTimeAxis10s[index]
                            : pqRecSngMeasData.Times[index];
                return startTime;
            }

            /// <summary>
            /// The detailed 10 s frequency, and the record's 10 s frequency intervals (a frequency
            /// measurement on its own 10 s axis), are stamped on that axis, not on the record's.
            /// </summary>
            private static bool Is10sSeries(PQMeasurement measurement) =>
                measurement.QuantityInfo.QuantityType == QuantityType.Frequency10sDetailed || measurement.TimeAxis10s != null;

            /// <summary>
            /// Builds the interval that ends at the value's timestamp. It is 10 s long for 10 s
            /// series, otherwise IntervalDuration seconds from the record's settings, so a 600 s
            /// duration stamped 10:10 covers 10:00 to 10:10. Flicker PLT values instead cover a
            /// whole run of identical values, found through ReferenceTimeIndex.
            /// </summary>
            public TimeRange GetTimeRange(PQMeasurement pqRecSngMeasData, int index)
            {
                var startTime = GetTime(pqRecSngMeasData, index);
                TimeRange range;
                if (Is10sSeries(pqRecSngMeasData))
                {
                    range = new TimeRange(startTime.AddSeconds(-10), startTime, false);
                }
                else
                {
                    int intervalduration = (int)pqRecSngMeasData.ParentChannel.ParentRecord.ParentPQDataSingleRecord.
                                   PQRecordProperties.ActualSettingsUsed.IntervalDuration;
                    range = new TimeRange(startTime.AddSeconds(-intervalduration), startTime, false);
                }
                if (pqRecSngMeasData.QuantityInfo.QuantityType == QuantityType.FlickerPLT)
                {
                    // The run index is computed once per measurement and kept on it, so later
                    // calls for any index only look it up.
                    if (pqRecSngMeasData.ReferenceTimeIndex == null)
                    {
                        pqRecSngMeasData.ReferenceTimeIndex = new int[pqRecSngMeasData.AsArray.Length];
                        var dataArray = pqRecSngMeasData.AsArray;
                        int[] flags;
                        // Without flags, every value is treated as flag 0, so runs split on value
                        // changes only.
                        if (pqRecSngMeasData.Flags == null || pqRecSngMeasData.Flags.IsEmpty())
                        {
                            flags = new int[pqRecSngMeasData.AsArray.Length];
                            flags.Populate(0);
                        }
                        else
                        {
                            flags = pqRecSngMeasData.Flags;
                        }

                        // Each pass finds the end of the run starting at i and maps every member
                        // to the run's last index; for data 1, 1, 2 with equal flags, the map is
                        // 1, 1, 2. A finite value extends its run while the next value is equal
                        // and has the same flag. A non-finite value extends its run while the next
                        // value is also non-finite with the same flag. The last element always
                        // closes its run.
                        for (int i = 0; i < pqRecSngMeasData.Length; i++)
                        {
                            int upBound = i;
                            var first = dataArray[i];
                            var second = dataArray[i];
                            var firstFlag = flags[i];
                            var secondFlag = flags[i];
                            if (dataArray[i].IsFinite())
                            {
                                while (true)
                                {
                                    if (upBound == pqRecSngMeasData.Length - 1)
                                    {
                                        upBound++;
                                        break;
                                    }
                                    upBound++;
                                    second = dataArray[upBound];
                                    secondFlag = flags[upBound];

                                    if (first == second && firstFlag != secondFlag)
                                        break;

                                    if (first != second)
                                        break;
                                }
                            }
                            else
                            {
                                while (true)
                                {
                                    if (upBound == pqRecSngMeasData.Length - 1)
                                    {
                                        upBound++;
                                        break;
                                    }
                                    upBound++;
                                    second = dataArray[upBound];
                                    secondFlag = flags[upBound];
                                    if (first.IsFinite() || second.IsFinite() || firstFlag != secondFlag)
                                    {
                                        break;
                                    }
                                }
                            }

                            for (int j = i; j < upBound; j++)
                            {
                                pqRecSngMeasData.ReferenceTimeIndex[j] = upBound - 1;
                            }
                            // Jumps to the run's last index, so the loop's increment starts the
                            // next run.
                            i = upBound - 1;
                        }
                    }

                    var endIndex = pqRecSngMeasData.ReferenceTimeIndex[index];
                    // The run starts at the first index mapped to the same end, so the range spans
                    // the run's first and last timestamps, both moved back two hours.
                    var startIndex = pqRecSngMeasData.ReferenceTimeIndex.IndexOfFirst(x => x == endIndex);                        
                    range = new TimeRange(pqRecSngMeasData.Times[startIndex] - TimeSpan.FromHours(2), pqRecSngMeasData.Times[endIndex] - TimeSpan.FromHours(2), false);
                }
                return range;
            }
        }

        #region IIntervalsProvider Members

        public virtual IEnumerable<IMeasurementInfo> GetPlottableMeasurements()
        {
            return GetMeasurements(true);
        }

        public virtual IEnumerable<IMeasurementInfo> GetMeasurements()
        {
            return GetMeasurements(false);
        }

        /// <summary>
        /// Requires PQVoltageQualityData to be present, since its 10 s frequency intervals are read
        /// first. Results go into a concurrent queue from Parallel.ForEach, so their order is not
        /// fixed between calls.
        /// </summary>
        protected virtual IEnumerable<IMeasurementInfo> GetMeasurements(bool isPlotting)
        {
            PQVoltageQualityData quality = SingleRec.PQRecord.PQVoltageQualityData;
            var frequency10sIntervals = quality.Frequency10sIntervals;
            bool contains10sFrequencyChannel = SingleRec.PQRecord.GetChannels(QuantityType.Frequency10s).Count > 0;
            var measurements = new ConcurrentQueue<IMeasurementInfo>();
            Parallel.ForEach(SingleRec.PQRecord.PQChannels, pqRecSngChan =>
            {
                var qt = pqRecSngChan.QuantityInfo.QuantityType;
                // Totals channels always pass; a per-phase channel passes only if its phase is
                // among the target phases for its quantity type.
                if (pqRecSngChan.QuantityInfo.PhaseType != PhaseType.Totals &&
                    !_targetPhaseType.GetPhase(qt).Contains(pqRecSngChan.QuantityInfo.PhaseType))
                {
                    return;
                }
                // A plain Frequency channel gives way to a Frequency10s channel when the record
                // has one.
                if (qt == QuantityType.Frequency && contains10sFrequencyChannel)
                {
                    return;
                }
                // With separate 10 s frequency intervals, all three frequency kinds are skipped
                // here and replaced by the measurement added after the loop.
                if (qt == QuantityType.Frequency || qt == QuantityType.Frequency10s || qt == QuantityType.Frequency10sDetailed)
                {
                    if (frequency10sIntervals != null)
                        return;
                }
                if (pqRecSngChan.PQMeasurements != null)
                {
                    foreach (var meas in pqRecSngChan.PQMeasurements)
                    {
                        if (!_includeFlaggedData)
                        {
                            measurements.Enqueue(GetMeasurementFlagged(meas, isPlotting));
                            continue;
                        }
                        measurements.Enqueue(GetMeasurement(meas));
                    }
                }
            });

            // Only the first measurement of the 10 s frequency intervals is used.
            if (frequency10sIntervals != null && frequency10sIntervals.PQMeasurements.Count > 0)
            {
                var meas = frequency10sIntervals.PQMeasurements.First();
                // Without its own 10 s axis, the measurement is replaced by its GetUniqueDeepCopy
                // result. That result is attached to the 10 s intervals channel and given an axis
                // generated from the record's start time for its length.
                if (meas.TimeAxis10s == null)
                {
                    var timeLine10s = new Frequency10sDetailedTimeLineGenerator(SingleRec.PQRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualStartTime);
                    meas = meas.GetUniqueDeepCopy();
                    meas.ParentChannel = frequency10sIntervals;
                    meas.TimeAxis10s = timeLine10s.GetTimeLine(meas.Length);
                }

                if (!_includeFlaggedData)
                {
                    measurements.Enqueue(GetMeasurementFlagged(meas, isPlotting));
                    return measurements;
                }
                measurements.Enqueue(GetMeasurement(meas));
            }
            return measurements;
        }

        protected IMeasurementInfo GetMeasurementFlagged(PQMeasurement pqRecSngMeasData, bool isPlotting)
        {

            var list = new List<float>();
            // Flags come from the record's flags provider, looked up by the parent channel's
            // QuantityInfo, or by null when there is no parent channel.
            var flagsAsArray = GetFlags(pqRecSngMeasData.ParentChannel?.QuantityInfo);
            var flaggedTimes = new List<DateTime>();
            for (int i = 0; i < pqRecSngMeasData.AsArray.Length; i++)
            {
                var startTime = _flagTimes.GetTime(pqRecSngMeasData, i);
                // Flags are applied only when there is one per value; on a length mismatch, every
                // value is kept.
                if (flagsAsArray.Length == pqRecSngMeasData.AsArray.Length)
                {
                    if (flagsAsArray[i] == 0)
                    {
                        flaggedTimes.Add(startTime);
                        list.Add(pqRecSngMeasData.AsArray[i]);
                        continue;
                    }
                    var range = _flagTimes.GetTimeRange(pqRecSngMeasData, i);
                    // A nonzero flag drops the value only if the checker judges its interval
                    // flagged. When plotting, the value becomes NaN instead, so the values stay
                    // aligned with their timestamps.
                    if (!_flagIntervalChecker.IsIntervalFlagged(new PQFlag(flagsAsArray[i]), range))
                    {
                        flaggedTimes.Add(startTime);
                        list.Add(pqRecSngMeasData.AsArray[i]);
                    }
                    else
                    {
                        if (isPlotting)
                        {
                            flaggedTimes.Add(startTime);
                            list.Add(float.NaN);
                        }
                    }
                    continue;
                }
                flaggedTimes.Add(startTime);
                list.Add(pqRecSngMeasData.AsArray[i]);
            }
            // Values and times are added in step, so both arrays always have the same length.
            return new MeasurementInfo(list.ToArray(), flaggedTimes.ToArray(), pqRecSngMeasData.QuantityInfo, pqRecSngMeasData.IntervalType, pqRecSngMeasData.UnitInfo);
        }

        protected IMeasurementInfo GetMeasurement(PQMeasurement pqRecSngMeasData)
        {
            return new PQMeasurementInfo(pqRecSngMeasData);
        }

        /// <summary>
        /// Events come from a converter built per call from the record and the criteria provider.
        /// CurrentQualityCalculator counts these by event type when this class is its intervals
        /// provider.
        /// </summary>
        public IEnumerable<PQEvent> GetEvents()
        {
            var eventConverter = new InterruptionToSpecific50160InterruptionConverter(SingleRec, CriteriaProvider);
            return eventConverter.Adapt();
        }

        

        #endregion

    }
}
