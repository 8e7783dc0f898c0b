/*
 * Evaluates a record's measurements and events against a criteria provider and produces sorted
 * pass or fail results. CalculateResults pairs each criterion with its measurements and turns each
 * non-empty series into a result through GetAnalysisResult. It then adds one event-count result
 * per event criterion for four event types. Worst-case current harmonic results are appended for
 * the 95 and 100 percent criteria before the list is sorted with
 * CompareByVoltageQualityPreferredOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    public class CurrentQualityCalculator :
        IQualityCalculator
    {
        #region Properties

        readonly IIntervalsProvider _intervalsProvider;
        readonly IPQCriteriaProvider _criteriaProvider;

        #endregion

        #region Constructor

        public CurrentQualityCalculator(IIntervalsProvider intervalsProvider,IPQCriteriaProvider criteriaProvider)
        {
            _intervalsProvider = intervalsProvider;
            _criteriaProvider = criteriaProvider;
        }

        #endregion

        #region IVoltageQualityCalculator Members

        public virtual IPQAnalysisResults CalculateResults()
        {
            Log.DebugWriteLine(this, "Calculating voltage quality data");

            var analysisResultsList = new SmartQUList<PQCriteriaResult>();

            var measurements = _intervalsProvider.GetMeasurements();
            foreach (var eval in _criteriaProvider.List)
            {
                // Measurements with empty data are skipped, so they produce no result at all.
                analysisResultsList.AddRange(
                    _criteriaProvider.GetMeasurementsForCriteria(eval, measurements)
                            .Cast<IMeasurementInfo>()
                            .Where(m => m.Data.Length > 0)
                            .Select(m => GetAnalysisResult(m, eval)));
            }

            // Events
            var events = new List<PQEvent>(_intervalsProvider.GetEvents());
            // Only these four event types are counted; events of any other type produce no result.
            var evtTypes = new[] { EventType.ShortInterruption, EventType.LongInterruption, EventType.Dip, EventType.Swell };
            foreach (var eventType in evtTypes)
            {
                var relevantEvents = _criteriaProvider.GetCriteriaFor(eventType);

                foreach (var eventsCriteria in relevantEvents)
                {
                    // The type is tested as a bit flag, so an event whose type combines several
                    // flags counts under each matching type. The count does not depend on the
                    // criterion, so every criterion of one type gets the same count.
                    var evts = events.FindAll(e => (e.Type & eventType) > 0).Count;                    
                    var analysisResult = GetEventsResult(eventsCriteria, eventType, PhaseType.Totals, evts);
                    analysisResultsList.Add(analysisResult);
                }
            }

            CalculateWorstCaseHarmonic(analysisResultsList);

            var comparer = new CompareByVoltageQualityPreferredOrder();
            analysisResultsList.Sort(comparer.Compare);
            return new PQAnalysisResults(analysisResultsList);
        }

        /// <summary>
        /// For each of 95 and 100 percent, the current harmonic result with the largest
        /// MaxRelativeError is taken through GetUniqueDeepCopy, relabeled as
        /// MultipleHarmonicsAnalysis and appended; the original stays in the list. The percent is
        /// compared after an int cast, so 95.0 matches but a criterion at 99.5 matches neither. A
        /// list with no current harmonics gets nothing added.
        /// </summary>
        static void CalculateWorstCaseHarmonic(ICollection<PQCriteriaResult> en50160ResultsList)
        {
            if (en50160ResultsList.Count > 0)
            {
                var percentIntervals = new[] {95, 100};
                foreach (var percIntervals in percentIntervals)
                {
                    var harmonics = en50160ResultsList.Where(p => p.QuantityInfo.QuantityType == QuantityType.CurrentHarmonic &&
                                                                  (int)p.PQCriteria.PercentOfIntervalsToConsider == percIntervals).ToList();
                    if (harmonics.Count != 0)
                    {
                        var worstHarmonicResult =  harmonics.MaxBy(p => p.MaxRelativeError).GetUniqueDeepCopy();
                        QuantityInfo qInfo = worstHarmonicResult.PQCriteria.QuantityInfo.SetQuantityType(QuantityType.MultipleHarmonicsAnalysis);
                        worstHarmonicResult.PQCriteria = worstHarmonicResult.PQCriteria.SetQuantityInfo(qInfo);
                        en50160ResultsList.Add(worstHarmonicResult);
                    }
                }
            }
        }

        /// <summary>
        /// Reports the event count as MaxPositiveError and relates it to MaxThreshold. The result
        /// passes only while the count is strictly below MaxThreshold, so with a threshold of 10,
        /// ten events fail and nine pass. The result's criteria come from GetUniqueDeepCopy,
        /// relabeled as Events for the given phase and event type.
        /// </summary>
        private PQCriteriaResult GetEventsResult(PQCriteria eventsCriteria, EventType eventType, PhaseType phaseType, int numberOfEventsPerPhase)
        {
            PQCriteria correctCriteria = eventsCriteria.GetUniqueDeepCopy();
            correctCriteria.QuantityInfo = new QuantityInfo(QuantityType.Events, phaseType);
            correctCriteria.EventType = eventType;

            var result = new PQCriteriaResult
            {
                PQCriteria = correctCriteria,
                MaxNegativeError = 0,
                MaxPositiveError = numberOfEventsPerPhase,
                MaxRelativeError = (numberOfEventsPerPhase / eventsCriteria.MaxThreshold) * 100
            };

            result.Passed = result.MaxPositiveError < eventsCriteria.MaxThreshold;

            return result;
        }

        /// <summary>
        /// Turns one series into a deviation result. Each sample is multiplied by the ratio for its
        /// unit prefix and compared with the reference value, and only the leading
        /// PercentOfIntervalsToConsider percent of the sorted deltas are kept. From the kept deltas
        /// come the positive and negative extremes, the count beyond MaxThreshold, and a relative
        /// error that must stay below 100 to pass.
        /// </summary>
        protected virtual PQCriteriaResult GetAnalysisResult(IMeasurementInfo measurementInfo, PQCriteria criteria)
        {
            IList<float> samplesArray = measurementInfo.Data;
            QuantityInfo quantityInfo = measurementInfo.QuantityInfo;
            UnitInfo unitInfo = measurementInfo.UnitInfo;

            float nominalValue = (float)criteria.ReferenceValue;
            // Deltas below the reference are multiplied by this factor. For example, MinThreshold
            // -15 and MaxThreshold 10 give 1.5, so a sample 10 below the reference becomes -15.
            // The two extreme helpers divide by the factor again.
            float upperToLowerFactor = (float)Math.Abs(criteria.MinThreshold / criteria.MaxThreshold);
            // The cast truncates toward zero: 1000 samples at 95 percent keep 950, and 999 samples
            // keep 949.
            int amountOfMeasurements = (int)(samplesArray.Count * criteria.PercentOfIntervalsToConsider / 100.0);
            var undeltasSorted = new float[amountOfMeasurements];

            var deltas = new float[samplesArray.Count];
            float ratio = (float)PQConversion.GetRatioFromUnitPrefix(unitInfo.UnitPrefix);
            for (int index = 0; index < samplesArray.Count; index++)
            {
                // A NaN sample is treated as 0 rather than skipped, so it still occupies one
                // interval.
                float currentMeasurement = float.IsNaN(samplesArray[index]) ? 0f : samplesArray[index] * ratio;
                var delta = currentMeasurement - nominalValue;
                if (currentMeasurement < nominalValue)
                    delta = delta * upperToLowerFactor;

                deltas[index] = delta;
            }
            IComparer<float> comparer = new CompareByAbsoluteValue();
            // Deltas are sorted with CompareByAbsoluteValue, and then only the leading
            // amountOfMeasurements are copied; the rest are left out of every figure below.
            Introsort.Sort(deltas, comparer);
            Array.Copy(deltas, undeltasSorted, amountOfMeasurements);

            var analysisResult = new PQCriteriaResult {PQCriteria = criteria.GetUniqueDeepCopy()};
            analysisResult.PQCriteria.QuantityInfo = quantityInfo;
            analysisResult.MaxPositiveError = GetMaxPosValueInPercentOfIntervals(undeltasSorted, lowerToLowerFactor : upperToLowerFactor);
            analysisResult.MaxNegativeError = GetMaxNegValueInPercentOfIntervals(undeltasSorted, upperToLowerFactor);
            // Counted on the scaled deltas, so a below-reference delta is compared after
            // multiplication by the factor.
            analysisResult.NumberOfIntervalsOutsideLimits = undeltasSorted.Count(d => Math.Abs(d) > criteria.MaxThreshold);
            analysisResult.NumberOfIntervalsConsidered = undeltasSorted.Length;

            double biggestError = analysisResult.MaxNegativeError;
            double normalizationThr;
            // Each side's error is weighed by its own limit; with a zero limit the errors compare as they are.
            if (criteria.MinThreshold != 0 && criteria.MaxThreshold != 0
                ? analysisResult.MaxPositiveError / criteria.MaxThreshold < Math.Abs(analysisResult.MaxNegativeError / criteria.MinThreshold)
                : analysisResult.MaxPositiveError < Math.Abs(analysisResult.MaxNegativeError))
            {
                normalizationThr = criteria.MinThreshold;
            }
            else
            {
                biggestError = analysisResult.MaxPositiveError;
                normalizationThr = criteria.MaxThreshold;
            }
            // With a zero reference, the error is a plain fraction of the threshold; otherwise the
            // threshold is read as a percentage of the reference. For example, reference 230,
            // threshold 10 and error 11.5 give 11.5 / 23 * 100 = 50, which passes. A result of 100
            // or more fails.
            if (criteria.ReferenceValue == 0)
            {
                analysisResult.MaxRelativeError = (biggestError / normalizationThr) * 100.0;
            }
            else
            {
                analysisResult.MaxRelativeError = (biggestError / ((criteria.ReferenceValue * normalizationThr) / 100.0)) * 100.0;
            }
            analysisResult.Passed = analysisResult.MaxRelativeError < 100.0;

            return analysisResult;
        }

        /// <summary>
        /// Walks from the end of the kept deltas toward the start and returns the first positive
        /// value it meets. If there is no positive value, it returns the first delta divided by the
        /// factor, which undoes the below-reference scaling, or the delta unchanged when the factor
        /// is zero. An empty array gives 0.
        /// </summary>
        static float GetMaxPosValueInPercentOfIntervals(IReadOnlyList<float> sortedDeltas, float lowerToLowerFactor)
        {
            if (sortedDeltas.Count == 0)
                return 0;

            int lastPositiveIndex = sortedDeltas.Count - 1;
            if (lastPositiveIndex >= 0)
            {
                for (int i = lastPositiveIndex; i >= 0; i--)
                {
                    if (sortedDeltas[i] > 0)
                    {
                        return sortedDeltas[i] ;
                    }
                }
            }
            return lowerToLowerFactor == 0 ? sortedDeltas[0] : sortedDeltas[0]/lowerToLowerFactor;
        }

        /// <summary>
        /// Finds the last negative delta in the kept order and divides it by the factor, giving the
        /// unscaled deviation: a stored -15 with factor 1.5 returns -10. If there is no negative
        /// delta, it returns the first delta unscaled. An empty array gives 0.
        /// </summary>
        static float GetMaxNegValueInPercentOfIntervals(float[] sortedDeltas, float lowerToLowerFactor)
        {
            if (sortedDeltas.Length == 0)
                return 0;

            int last = sortedDeltas.Length - 1;
            if (last >= 0)
            {
                for (int i = last; i >= 0; i--)
                {
                    if (sortedDeltas[i] < 0)
                    {
                        float value = sortedDeltas[i];
                        while (i >= 1 && value == sortedDeltas[i - 1])
                        {
                            i--;
                        }
                        float result = sortedDeltas[i];
                        return result/lowerToLowerFactor;
                    }
                }
            }
            return sortedDeltas[0];
        }
        
        #endregion
    }
}
