/*
 * Evaluates every power-quality criterion against the measured intervals and collects the results,
 * adding event-count results and worst-case harmonic summaries. CalculateResults reads
 * measurements, timestamps and events from the intervals provider. It skips criteria that the
 * ignorable-criteria service excludes for the voltage reference and evaluates the rest in parallel
 * into one concurrent queue. Regular criteria go through GetAnalysisResult, which turns samples
 * into weighted deltas from the reference, keeps a percentage of them and expresses the largest
 * deviation relative to the threshold. Signaling counters get a per-day analysis instead. The
 * worst-case harmonic pass runs last because it reads the whole queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// Voltage quality calculator
    /// </summary>
    public class VoltageQualityCalculator : IQualityCalculator
    {
        private readonly IIntervalsProvider _intervalsProvider;
        private readonly IPQCriteriaProvider _criteriaProvider;
        private readonly IIgnorableCriteria _ignorableCriteria;

        public VoltageQualityCalculator(IIntervalsProvider intervalsProvider, IPQCriteriaProvider criteriaProvider, IIgnorableCriteria ignorableCriteria)
        {
            _intervalsProvider = intervalsProvider;
            _criteriaProvider = criteriaProvider;
            _ignorableCriteria = ignorableCriteria;
        }

        /// <summary>
        /// Calculates the results.
        /// </summary>
        public IPQAnalysisResults CalculateResults()
        {
            // A ConcurrentQueue is needed because the Parallel.ForEach body enqueues from several
            // threads. As a result, the order of results can differ between runs.
            ConcurrentQueue<PQCriteriaResult> resultsList = new ConcurrentQueue<PQCriteriaResult>();
            var allMeasurements = _intervalsProvider.GetMeasurements().ToArray();
            var timestamps = _intervalsProvider.GetTimestamps();

            // The reference value of the first Voltage criterion becomes the nominal voltage
            // handed to every exclusion check. Without such a criterion the value stays 0.0.
            var voltageCriteria = _criteriaProvider.List.FirstOrDefault(x => x.QuantityInfo.QuantityType == QuantityType.Voltage);
            var voltage = 0.0;
            if (voltageCriteria != null)
            {
                voltage = voltageCriteria.ReferenceValue;
            }

            Parallel.ForEach(_criteriaProvider.List, criteria =>
            {
                if (_ignorableCriteria.IsCriteriaExcluded(criteria, voltage))
                {
                    return;
                }

                var measurementsForCriteria = _criteriaProvider.GetMeasurementsForCriteria(criteria, allMeasurements);

                // Measurements with no samples produce no result at all, not even a failed one.
                foreach (var measurementInfo in measurementsForCriteria.Cast<IMeasurementInfo>().Where(m => m.Data.Length > 0))
                {
                    // Signaling counters are judged per day, using the provider-wide timestamps
                    // rather than the measurement's own Times.
                    if (criteria.QuantityInfo.QuantityType == QuantityType.Signaling3sOverLimitCounter)
                    {
                        resultsList.Enqueue(GetSignalingDailyAnalysisResult(measurementInfo, timestamps, criteria));
                        continue;
                    }

                    foreach (var pqCriteriaResult in GetAnalysisResult(measurementInfo, criteria))
                    {
                        resultsList.Enqueue(pqCriteriaResult);
                    }
                }
            });

            var events = new List<PQEvent>(_intervalsProvider.GetEvents());

            foreach (var eventType in new[] { EventType.ShortInterruption, EventType.LongInterruption, EventType.Dip, EventType.Swell })
            {
                var criterias = _criteriaProvider.GetCriteriaFor(eventType);
                foreach (var pqCriteria in criterias)
                {
                    // Event types are matched as bit flags, so an event whose Type carries several
                    // bits is counted under each matching type. The count covers all phases
                    // together, reported as Totals, with one result per criterion returned for
                    // that type.
                    resultsList.Enqueue(GetEventsResult(pqCriteria, eventType, PhaseType.Totals, events.FindAll(e => (e.Type & eventType) > 0).Count));
                }
            }

            // This has to follow all other enqueues, since it searches the complete queue for
            // harmonic results.
            CalculateWorstCaseHarmonic(resultsList);
            return new PQAnalysisResults(resultsList);
        }

        /// <summary>
        /// For voltage harmonics and interharmonics, at both 95 and 100 percent, the result with
        /// the highest MaxRelativeError is taken from GetUniqueDeepCopy. It is relabelled with the
        /// matching Multiple…Analysis quantity type and appended. If a combination has no results,
        /// nothing is added for it.
        /// </summary>
        private static void CalculateWorstCaseHarmonic(ConcurrentQueue<PQCriteriaResult> en50160ResultsList)
        {
            if (en50160ResultsList.Count > 0)
            {
                var harmQualifications = new[]
                {
                    Tuple.Create(QuantityType.VoltageHarmonic, QuantityType.MultipleHarmonicsAnalysis),
                    Tuple.Create(QuantityType.VoltageInterHarmonic, QuantityType.MultipleInterHarmonicsAnalysis)
                };
                foreach (var harmType in harmQualifications)
                {
                    foreach (var percIntervals in new[] { 95, 100 })
                    {
                        // The percentage is cast to int before comparing, so 95.5 counts as 95.
                        // ToList materialises the matches before Enqueue adds to the queue. The
                        // appended entries carry the Multiple types, so later passes never pick
                        // them up again.
                        var resultsForHarmonics = en50160ResultsList.Where(p => (p.QuantityInfo.QuantityType == harmType.Item1 && (int) p.PQCriteria.PercentOfIntervalsToConsider == percIntervals)).ToList();
                        if (resultsForHarmonics.Count == 0)
                        {
                            continue;
                        }

                        var maxError = resultsForHarmonics.MaxBy(p => p.MaxRelativeError).GetUniqueDeepCopy();

                        QuantityInfo newQuantityInfo = maxError.PQCriteria.QuantityInfo.SetQuantityType(harmType.Item2);
                        maxError.PQCriteria = maxError.PQCriteria.SetQuantityInfo(newQuantityInfo);

                        en50160ResultsList.Enqueue(maxError);
                    }
                }
            }
        }

        /// <summary>
        /// Builds an event-count result. MaxPositiveError holds the count, and MaxRelativeError
        /// expresses that count relative to MaxThreshold.
        /// </summary>
        private PQCriteriaResult GetEventsResult(PQCriteria eventsCriteria, EventType eventType, PhaseType phaseType, int numberOfEventsPerPhase)
        {
            PQCriteria criteria = eventsCriteria.GetUniqueDeepCopy();
            criteria.QuantityInfo = new QuantityInfo(QuantityType.Events, phaseType);
            criteria.EventType = eventType;
            PQCriteriaResult result = new PQCriteriaResult()
            {
                PQCriteria = criteria,
                MaxNegativeError = 0.0,
                MaxPositiveError = numberOfEventsPerPhase,
                MaxRelativeError = (numberOfEventsPerPhase / eventsCriteria.MaxThreshold) * 100d
            };
            // The comparison is strict, so a count equal to the threshold fails.
            result.Passed = result.MaxPositiveError < eventsCriteria.MaxThreshold;

            return result;
        }

        /// <summary>
        /// This is an iterator yielding exactly one result, so its body only runs when the caller's
        /// foreach enumerates it.
        /// </summary>
        private IEnumerable<PQCriteriaResult> GetAnalysisResult(IMeasurementInfo measurementInfo, PQCriteria criteria)
        {
            // A nonzero StartTime or EndTime limits the samples to the time-of-day window
            // (StartTime, EndTime]. With 06:00 to 22:00, a sample at exactly 06:00 is dropped and
            // one at 22:00 is kept. The window does not wrap past midnight: a start later than the
            // end keeps nothing.
            if (criteria.StartTime != new TimeSpan() || criteria.EndTime != new TimeSpan())
            {
                List<DateTime> times = new List<DateTime>();
                List<float> data = new List<float>();
                for (int i = 0; i < measurementInfo.Times.Length; i++)
                {
                    if (measurementInfo.Times[i].TimeOfDay > criteria.StartTime && measurementInfo.Times[i].TimeOfDay <= criteria.EndTime)
                    {
                        times.Add(measurementInfo.Times[i]);
                        data.Add(measurementInfo.Data[i]);
                    }
                }
                measurementInfo = new MeasurementInfo(data.ToArray(), times.ToArray(), measurementInfo.QuantityInfo, measurementInfo.IntervalType, measurementInfo.UnitInfo);
            }

            // The count is truncated. For example, 1000 samples at 95 percent give 950, and 10
            // samples at 95 percent give 9.
            var numberOfIntervalsToConsider = (int)(measurementInfo.Data.Length * criteria.PercentOfIntervalsToConsider / 100.0);
            var allDeltas = GetDeltaInfos(measurementInfo, criteria);
            var result = new PQCriteriaResult
            {
                AllDeltas = allDeltas,
                PQCriteria = criteria.GetUniqueDeepCopy()
            };

            // The copied criterion takes the measurement's QuantityInfo, so results for different
            // phases or harmonics of one criterion stay distinguishable.
            result.PQCriteria.QuantityInfo = measurementInfo.QuantityInfo;

            // GetDeltaInfosToConsider sorts allDeltas in place. The array already stored in
            // result.AllDeltas is therefore reordered too, while each DeltaInfo keeps its original
            // sample index.
            var consideredIntervals = GetDeltaInfosToConsider(allDeltas, numberOfIntervalsToConsider);
            // This is the same |Min/Max| factor that RescaleDelta applied to below-reference
            // deltas. The negative search divides it back out.
            var weighingFactor = (float)Math.Abs(criteria.MinThreshold / criteria.MaxThreshold);

            if (criteria.QuantityInfo.QuantityType == QuantityType.Frequency)
            {
                // For frequency, deltas at or beyond ±(reference − 5) × 100 are left out of the
                // error searches. With a reference of 50, that bound is 4500.
                var offset = criteria.ReferenceValue - 5;
                result.MaxPositiveError = GetMaxPosValueInPercentOfIntervals(consideredIntervals.Where(x => x.Value < (offset * 100)).Select(x => x.Value).ToArray(), weighingFactor);
                result.MaxNegativeError = GetMaxNegValueInPercentOfIntervals(consideredIntervals.Where(x => x.Value > (-offset * 100)).Select(x => x.Value).ToArray(), weighingFactor);
            }
            else
            {
                result.MaxPositiveError = GetMaxPosValueInPercentOfIntervals(consideredIntervals.Select(x => x.Value).ToArray(), weighingFactor);
                result.MaxNegativeError = GetMaxNegValueInPercentOfIntervals(consideredIntervals.Select(x => x.Value).ToArray(), weighingFactor);
            }

            // With no flags from the provider, every delta counts. Otherwise only intervals whose
            // flag is 0 count. These flags are not limited by the time-of-day filter.
            var flags = _intervalsProvider.GetFlags(result.PQCriteria.QuantityInfo);
            if (!flags.Any())
            {
                result.NumberOfFlaggedIntervalsConsidered = allDeltas.Length;
            }
            else
            {
                result.NumberOfFlaggedIntervalsConsidered = flags.Count(x => x == 0);
            }

            // Only the considered share of intervals is checked against the thresholds here.
            result.AllOutOfLimitDeltas = consideredIntervals.Where(d => d.Value > criteria.GetMaxThreshold() || d.Value < criteria.GetMinThreshold()).ToArray();
            result.NumberOfIntervalsOutsideLimits = result.AllOutOfLimitDeltas.Length;
            result.NumberOfIntervalsConsidered = consideredIntervals.Length;

            // The N > 0 guard matters because Max and Min throw InvalidOperationException on an
            // empty sequence.
            if (criteria.QuantityInfo.QuantityType == QuantityType.FlickerPST && numberOfIntervalsToConsider > 0)
            {
                var deltaInfosToConsider = consideredIntervals.Where(x => x.Value >= 1);
                result.OutOfLimitDeltasNotPercentZero = deltaInfosToConsider.ToArray();
                result.MaxPositiveErrorStandard = consideredIntervals.Max(x => x.Value);
                result.MaxNegativeErrorStandard = consideredIntervals.Min(x => x.Value);
            }

            double errorToPercent = result.MaxNegativeError;
            double minPercentThreshold = 1;
            double maxPercentThreshold = 1;
            // For asymmetric percent limits, each error is weighted by the opposite threshold's
            // magnitude, so comparing errors is the same as comparing error / threshold. For
            // example, with Min -15 and Max 10, a positive error of 6 gives 6×15 = 90 and a
            // negative error of -8 gives 8×10 = 80. The positive side wins with 60 percent,
            // against 53 percent for the negative side.
            if ((criteria.MinThreshold != 0) && (criteria.MaxThreshold != 0) && (Math.Abs(criteria.MinThreshold) != Math.Abs(criteria.MaxThreshold)) && (criteria.CriteriaUnit.Unit == Unit.Percent))
            {
                minPercentThreshold = Math.Abs(criteria.MinThreshold);
                maxPercentThreshold = Math.Abs(criteria.MaxThreshold);
            }

            double refValErrorThreshold;
            if (result.MaxPositiveError * minPercentThreshold < Math.Abs(result.MaxNegativeError * maxPercentThreshold))
            {
                refValErrorThreshold = criteria.MinThreshold;
            }
            else
            {
                errorToPercent = result.MaxPositiveError;
                refValErrorThreshold = criteria.MaxThreshold;
            }

            // A percent threshold is a share of the reference. With reference 230, threshold 10
            // and error 11.5, the limit is 23 and the relative error is 50. On the negative side,
            // -11.5 against -10 also gives 50, because the signs cancel.
            if (criteria.ReferenceValue.Equals(0) || result.CriteriaUnit.Unit != Unit.Percent)
            {
                result.MaxRelativeError = (errorToPercent / refValErrorThreshold) * 100;
            }
            else
            {
                result.MaxRelativeError = (errorToPercent / ((criteria.ReferenceValue * refValErrorThreshold) / 100)) * 100;
            }

            // A result passes only strictly below 100 percent, so reaching the limit exactly
            // fails.
            result.Passed = result.MaxRelativeError < 100;

            // For harmonics and THD, the out-of-limit list is rebuilt from all deltas against the
            // chosen threshold. NumberOfIntervalsOutsideLimits keeps the count from the considered
            // intervals.
            if (criteria.QuantityInfo.QuantityType == QuantityType.VoltageHarmonic || criteria.QuantityInfo.QuantityType == QuantityType.VoltageTHD)
            {
                result.AllOutOfLimitDeltas = allDeltas.Where(d => d.Value / refValErrorThreshold * 100 > 100).ToArray();
            }

            foreach (var limitDelta in result.AllOutOfLimitDeltas)
            {
                limitDelta.MaxPositiveError = result.MaxPositiveError;
            }

            yield return result;
        }

        /// <summary>
        /// The array is sorted in place with CompareByAbsoluteValueDeltaInfo, and the first N
        /// entries in that order are copied. N = 0 yields an empty array.
        /// </summary>
        private static DeltaInfo[] GetDeltaInfosToConsider(DeltaInfo[] deltaInfos, int numberOfIntervalsToConsider)
        {
            var consideredIntervals = new DeltaInfo[numberOfIntervalsToConsider];
            Introsort.Sort(deltaInfos, new CompareByAbsoluteValueDeltaInfo());
            Array.Copy(deltaInfos, consideredIntervals, numberOfIntervalsToConsider);

            return consideredIntervals;
        }

        private static DeltaInfo[] GetDeltaInfos(IMeasurementInfo measurementInfo, PQCriteria criteria)
        {
            var data = measurementInfo.Data;
            var unitInfo = measurementInfo.UnitInfo;

            var allDeltas = new DeltaInfo[data.Length];

            // The prefix ratio converts stored samples to base units before comparing them with
            // the reference.
            var divisorRatio = (float) PQConversion.GetRatioFromUnitPrefix(unitInfo.UnitPrefix);
            for (int i = 0; i < data.Length; ++i)
            {
                float scaled = data[i] * divisorRatio;

                var delta = RescaleDelta(criteria, scaled);

                allDeltas[i] = new DeltaInfo(i, delta, (float)criteria.MaxThreshold, 0.0);
            }
            return allDeltas;
        }

        /// <summary>
        /// Returns value − reference, multiplying below-reference deltas by |Min/Max|. For example,
        /// with reference 230, Min -15 and Max 10, the value 215 becomes -15 × 1.5 = -22.5, while
        /// 240 stays +10.
        /// </summary>
        private static float RescaleDelta(PQCriteria criteria, float value)
        {
            var reference = (float)criteria.ReferenceValue;
            var weighingFactor = (float)Math.Abs(criteria.MinThreshold / criteria.MaxThreshold);
            var delta = value - reference;
            if (value < reference)
            {
                delta = delta * weighingFactor;
            }
            return delta;
        }

        private PQCriteriaResult GetSignalingDailyAnalysisResult(IMeasurementInfo measurementInfo, IList<DateTime> timestamps, PQCriteria criteria)
        {
            var data = measurementInfo.Data;
            criteria = criteria.GetUniqueDeepCopy();
            criteria.QuantityInfo = measurementInfo.QuantityInfo;

            // With no timestamps, or a count that does not match the data, a result marked passed
            // with no error values is returned after logging.
            if (timestamps.Count == 0)
            {
                Log.DebugWriteLine("Error! Zero timestamps");
                return new PQCriteriaResult
                {
                    PQCriteria = criteria,
                    Passed = true
                };
            }

            if (timestamps.Count != data.Length)
            {
                Log.DebugWriteLine("Error! Number of measurements {0} and timestamps {1} differ".FormatWith(data.Length, timestamps.Count));
                return new PQCriteriaResult
                {
                    PQCriteria = criteria,
                    Passed = true
                };
            }

            var signalingIntervalsPerDay = 28800;
            var signalingIntervalsPerMeasInterval = 200;
            if (timestamps.Count > 1)
            {
                // The gap between the first two timestamps is rounded to whole minutes, and then
                // minutes × 60 / 3 is applied. A 10-minute gap gives 200, the same as the default.
                // A gap under 30 seconds rounds to 0 and keeps the default.
                var measurementIntervalDurationInSeconds = (int)Math.Round((timestamps[1] - timestamps[0]).TotalMinutes);
                if (measurementIntervalDurationInSeconds > 0)
                {
                    signalingIntervalsPerMeasInterval = measurementIntervalDurationInSeconds * 60 / 3;
                }
            }

            var startTime = timestamps[0];

            // Samples are grouped by whole days elapsed since the first timestamp. Each value is
            // added to that day's error count, and the sum is truncated to int.
            var groupedData = timestamps.Zip(data, (time, value) => new { Time = time, Value = value })
                    .GroupBy(s => (s.Time - startTime).Days)
                    .Select(group => new
                    {
                        TotalCount = group.Count() * signalingIntervalsPerMeasInterval,
                        ErrorCount = (int)group.Sum(s => s.Value)
                    }).ToList();

            // Every day is divided by the fixed 28800, however many samples it has: 288 errors
            // give 1 percent. Min and Max are safe here because at least one timestamp guarantees
            // at least one day.
            var errorPercentageInDays = groupedData.Select(g => (((double)g.ErrorCount) / (double)signalingIntervalsPerDay) * 100).ToList();
            var min = errorPercentageInDays.Min();
            var max = errorPercentageInDays.Max();

            return new PQCriteriaResult
            {
                MaxNegativeError = min,
                MaxPositiveError = max,
                MaxRelativeError = (max / criteria.MaxThreshold) * 100,
                NumberOfIntervalsConsidered = groupedData.Sum(g => g.TotalCount),
                NumberOfIntervalsOutsideLimits = groupedData.Sum(g => g.ErrorCount),
                Passed = max < criteria.MaxThreshold,
                PQCriteria = criteria,
            };
        }

        /// <summary>
        /// Scanning backward returns the last positive finite entry in the given order, without
        /// dividing by the weighing factor. If no entry is positive, the first entry divided by the
        /// factor is returned instead, with a factor of 0 treated as 1.
        /// </summary>
        private static float GetMaxPosValueInPercentOfIntervals(IList<float> sortedDeltas, float weighingFactor)
        {
            if (sortedDeltas.Count == 0)
            {
                return 0.0f;
            }

            int lastValidIndex = sortedDeltas.Count - 1;
            if (lastValidIndex >= 0)
            {
                for (int i = lastValidIndex; i >= 0; --i)
                {
                    if (sortedDeltas[i] > 0 && sortedDeltas[i].IsFinite() && sortedDeltas[i] != 0)
                    {
                        return sortedDeltas[i];
                    }
                }
            }

            var value = sortedDeltas[0];

            if (weighingFactor.Equals(0))
            {
                weighingFactor = 1;
            }

            return value / weighingFactor;
        }

        private static float GetMaxNegValueInPercentOfIntervals(float[] sortedDeltas, float weighingFactor)
        {
            if (sortedDeltas.Length == 0)
            {
                return 0.0f;
            }

            int lastValidIndex = sortedDeltas.Length - 1;
            if (lastValidIndex >= 0)
            {
                for (int i = lastValidIndex; i >= 0; --i)
                {
                    if (sortedDeltas[i] < 0 && sortedDeltas[i].IsFinite())
                    {
                        // Dividing by the weighing factor undoes the scaling that RescaleDelta
                        // applied to below-reference deltas, restoring the raw deviation.
                        return sortedDeltas[i] / weighingFactor;
                    }
                }
            }


            if (weighingFactor == 0)
            {
                weighingFactor = 1;
            }
            // When no entry is negative, the first finite entry is used. If none is finite,
            // Array.Find yields 0.
            return Array.Find(sortedDeltas, ((x) => x.IsFinite())) / weighingFactor;
        }
    }
}
