/*
 * Checks measurements against power quality criteria and gathers one PQCriteriaResult per
 * measurement and criterion. The measurements are read once into an array; a power factor average
 * is derived from them first and, when it carries a quantity type, checked against its own
 * criteria with NaN samples dropped. Each criterion is then processed in parallel against its
 * matching non-empty measurements, skipping power factor vector channels and voltage channels
 * whose phase type is not Line. Results go into a concurrent queue, so their order can vary
 * between runs.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ.VoltageQuality.CodigoDeRed
{
    public class CodigoDeRedQualityCalculator : IQualityCalculator
    {
        private readonly IIntervalsProvider _intervalsProvider;
        private readonly IPQCriteriaProvider _criteriaProvider;

        public CodigoDeRedQualityCalculator(IIntervalsProvider intervalsProvider, IPQCriteriaProvider criteriaProvider)
        {
            _intervalsProvider = intervalsProvider;
            _criteriaProvider = criteriaProvider;
        }

        public IPQAnalysisResults CalculateResults()
        {
            ConcurrentQueue<PQCriteriaResult> resultsList = new ConcurrentQueue<PQCriteriaResult>();
            // Materialised once so the power factor step and every parallel criterion below work
            // on the same array.
            var allMeasurements = _intervalsProvider.GetMeasurements().ToArray();

            PowerFactorAvgCalc powerFactorAvgCalc = new PowerFactorAvgCalc(allMeasurements);
            PQMeasurement powerFactorResults = powerFactorAvgCalc.GetPowerFactorResults();
            // A QuantityType of None means no power factor average was produced, so this step is
            // skipped.
            if (powerFactorResults.QuantityInfo.QuantityType != QuantityType.None)
            {
                MeasurementInfo fundamentalResults = new MeasurementInfo(
                    powerFactorResults.AsArray,
                    powerFactorResults.Times,
                    powerFactorResults.QuantityInfo,
                    powerFactorResults.IntervalType,
                    powerFactorResults.UnitInfo);

                PQCriteria[] powerFactorCriterias = _criteriaProvider.GetCriteriaFor(powerFactorResults).ToArray();
                foreach (var criteria in powerFactorCriterias)
                {
                    resultsList.Enqueue(GetAnalysisResult(fundamentalResults, criteria, true));
                }
            }

            // Parallel.ForEach returns only after every criterion has been processed, so the queue
            // is complete when the results object is built.
            Parallel.ForEach(_criteriaProvider.List, criteria =>
            {
                var measurements = _criteriaProvider.GetMeasurementsForCriteria(criteria, allMeasurements)
                    .Cast<IMeasurementInfo>().Where(m => m.Data.Length > 0);

                foreach (var measurement in measurements)
                {
                    if (measurement.QuantityInfo.QuantityTypeWithoutQualifierAndSign == QuantityType.PowerFactorVector)
                    {
                        continue;
                    }

                    if (measurement.QuantityInfo.QuantityType == QuantityType.Voltage
                        && measurement.QuantityInfo.PhaseType != PhaseType.Line)
                    {
                        continue;
                    }

                    resultsList.Enqueue(GetAnalysisResult(measurement, criteria, false));
                }
                return;
            });

            var codigoDeRedResult = new PQAnalysisResults(resultsList);

            return codigoDeRedResult;
        }

        /// <summary>
        /// Builds deltas, keeps only a share of them when the criterion asks for less than 100
        /// percent, and counts those outside the limits; the kept count is truncated, so 7 deltas
        /// at 95 percent keep (int)6.65 = 6.
        /// </summary>
        private PQCriteriaResult GetAnalysisResult(IMeasurementInfo measurementInfo, PQCriteria criteria, bool shouldIgnoreNaN)
        {
            DeltaInfo[] deltaInfos = GetDeltaInfos(measurementInfo, criteria, shouldIgnoreNaN);
            DeltaInfo[] deltaInfosToConsider;

            if (criteria.PercentOfIntervalsToConsider != 100.0)
            {
                int numberOfIntervalsToConsider = (int)(deltaInfos.Length * criteria.PercentOfIntervalsToConsider / 100.0);
                deltaInfosToConsider = GetDeltaInfosToConsider(deltaInfos, numberOfIntervalsToConsider);
            }
            else
            {
                deltaInfosToConsider = deltaInfos;
            }

            PQCriteriaResult pqCriteriaResult = new PQCriteriaResult
            {
                AllDeltas = deltaInfosToConsider,
                PQCriteria = criteria.GetUniqueDeepCopy()
            };

            // The phase number is written on the object returned by GetUniqueDeepCopy, not on
            // criteria itself, which other parallel iterations also read.
            pqCriteriaResult.PQCriteria.QuantityInfo =
                pqCriteriaResult.PQCriteria.QuantityInfo.SetPhaseNumber(measurementInfo.QuantityInfo.PhaseNumber);
            // Deltas equal to a threshold count as inside, and the thresholds apply to value minus
            // reference value, not to the raw sample.
            pqCriteriaResult.AllOutOfLimitDeltas = deltaInfosToConsider.Where(d => d.Value > criteria.MaxThreshold || d.Value < criteria.MinThreshold).ToArray();
            pqCriteriaResult.NumberOfIntervalsOutsideLimits = pqCriteriaResult.AllOutOfLimitDeltas.Length;
            pqCriteriaResult.NumberOfIntervalsConsidered = deltaInfosToConsider.Length;

            return pqCriteriaResult;
        }

        private static DeltaInfo[] GetDeltaInfos(IMeasurementInfo measurementInfo, PQCriteria criteria, bool shouldIgnoreNaN)
        {
            var data = measurementInfo.Data;
            if (shouldIgnoreNaN)
            {
                // With NaN dropped, the index stored in each DeltaInfo is the position in the
                // filtered array, not in the original data.
                data = data.Where(x => !float.IsNaN(x)).ToArray();
            }

            UnitInfo sourceUnitInfo = measurementInfo.UnitInfo;
            DeltaInfo[] result = new DeltaInfo[data.Length];

            float sourceUnitPrefixRatio = (float)PQConversion.GetRatioFromUnitPrefix(sourceUnitInfo.UnitPrefix);
            // Dividing each sample by criterion ratio / source ratio moves it to the criterion's
            // prefix: if the criterion's ratio is 1000 times the source's, every sample is divided
            // by 1000.
            float destinationUnitPrefixRatio = (float)PQConversion.GetRatioFromUnitPrefix(criteria.UnitInfo.UnitPrefix) / sourceUnitPrefixRatio;

            for (int i = 0; i < data.Length; i++)
            {
                float value = data[i] / destinationUnitPrefixRatio;
                float rescaledValue = RescaleDelta(criteria, value);

                result[i] = new DeltaInfo(i, rescaledValue, (float)criteria.MaxThreshold, 0.0);
            }

            return result;
        }

        private static DeltaInfo[] GetDeltaInfosToConsider(DeltaInfo[] deltaInfos, int numberOfIntervalsToConsider)
        {
            DeltaInfo[] result = new DeltaInfo[numberOfIntervalsToConsider];
            // Sorts the passed array in place with CompareByAbsoluteValueDeltaInfo and keeps the
            // first N entries in that order.
            Introsort.Sort(deltaInfos, new CompareByAbsoluteValueDeltaInfo());
            Array.Copy(deltaInfos, result, numberOfIntervalsToConsider);

            return result;
        }

        private static float RescaleDelta(PQCriteria criteria, float value)
        {
            float referenceValue = (float)criteria.ReferenceValue;

            return value - referenceValue;
        }
    }
}
