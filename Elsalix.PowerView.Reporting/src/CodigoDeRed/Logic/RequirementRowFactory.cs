/*
 * Builds report rows that compare PQ criteria results against their requirement. GetRequirementRow
 * picks one of four row builders: first by quantity type, then by an identifier containing "Min",
 * then for harmonics. Each builder filters the results and uses the first match's criteria to turn
 * thresholds and measured deltas into absolute values by adding the reference value. It then
 * aggregates deltas across all matches. The builders differ in which deltas feed the measured
 * range, how effectiveness is computed and what decides the pass flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.CodigoDeRed.Pages;
using Elsalix.PowerView.Reporting.CodigoDeRed.Rows;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    internal class RequirementRowFactory
    {
        /// <summary>
        /// One pass/fail string instance is handed to every builder this factory creates.
        /// </summary>
        private readonly IPassFailString _passFailString = new CodigoDeRedPassFailString();
		
        /// <summary>
        /// The branch order matters: the four fixed quantity types always get the predefined
        /// builder, even with a "Min" identifier, and interval is used only by the "Min" branch.
        /// </summary>
        public IRequirementRowFactory GetRequirementRow(QuantityType qType, string identifier, double interval)
        {
            var renderer = new MeasurementRangeRenderer();
            if (qType == QuantityType.UIntHL)
            {
                // UIntHL uses 100, while the other predefined types use 95. The builder matches
                // this value against PercentOfIntervalsToConsider and shows it as the Interval
                // text.
                const double percentile95 = 100;

                return new RequirementRowPredefinedFactory(qType, renderer, _passFailString, percentile95);
            }
            if (qType == QuantityType.UFl)
            {
                const double percentile95 = 95;

                return new RequirementRowPredefinedFactory(qType, renderer, _passFailString, percentile95);
            }
            if (qType == QuantityType.UUnbalP)
            {
                const double percentile95 = 95;

                return new RequirementRowPredefinedFactory(qType, renderer, _passFailString, percentile95);
            }
            if (qType == QuantityType.UUn10min || qType == QuantityType.UUn3s)
            {
                const double percentile95 = 95;

                return new RequirementRowPredefinedFactory(qType, renderer, _passFailString, percentile95);
            }

            // The first two characters give the minutes: "10Min" yields 10, and with a 600 s
            // interval that requires a run of 600/600+1 = 2 intervals. Contains guarantees at
            // least three characters, so Substring cannot throw. Non-numeric text leaves 0
            // minutes, which still requires a run of one interval.
            if (identifier.Contains("Min"))
            {
                int requirementMinutes;
                Int32.TryParse(identifier.Substring(0, 2), out requirementMinutes);

                // The interval value becomes the calculator's duration in seconds for every row
                // this builder produces.
                var intervalCounter = new ConsecutiveIntervalsCounter(new ConsecutiveIntervalsCalculator(interval),
                    TimeSpan.FromMinutes(requirementMinutes));

                return new RequirementRowLimitedFactory(qType, renderer, intervalCounter, _passFailString);
            }

            // Harmonic quantities without a "Min" identifier go to the full builder, which ranges
            // over in-limit deltas. All other types fall through to the normal builder.
            if (qType == QuantityType.VoltageHarmonic || qType == QuantityType.IHar) {
                return new RequirementRowFullFactory(qType, renderer, _passFailString);
            }

            return new RequirementRowNormalFactory(qType, renderer, _passFailString);
        }

        /// <summary>
        /// Row builder for results whose identifier is exactly "Normal" and whose percentage of
        /// intervals to consider equals the configured percentile. It ranges over finite deltas and
        /// takes effectiveness from the first result's interval counts.
        /// </summary>
        public class RequirementRowPredefinedFactory : IRequirementRowFactory
        {
            private readonly QuantityType _quantityType;
            private readonly IMeasurementRangeRenderer _renderer;
            private readonly IPassFailString _passFailString;
            private readonly double _percentile;

            public RequirementRowPredefinedFactory(QuantityType quantityType, IMeasurementRangeRenderer renderer,
                IPassFailString passFailString, double percentile)
            {
                _quantityType = quantityType;
                _renderer = renderer;
                _passFailString = passFailString;
                _percentile = percentile;
            }

            /// <summary>
            /// Thresholds are offsets from the reference value: reference 230 with thresholds -23
            /// and 23 gives 207 to 253. The other builders repeat this method.
            /// </summary>
            private Range<double> GetValues(PQCriteria requirement)
            {
                double min = requirement.MinThreshold, max = requirement.MaxThreshold;
               
                min = requirement.ReferenceValue + min;
                max = requirement.ReferenceValue + max;

                return new Range<double>(min, max);
            }

            public MeasurementRequirementRow GetRow(IEnumerable<PQCriteriaResult> resultsResults)
            {
                var percentile = _percentile;             
                var results = GetApplicableResults(resultsResults, _quantityType, percentile);

                // With no matching result this is null, and the criteria access below throws
                // NullReferenceException.
                var firstResultcriterion = results.FirstOrDefault();

                var output = new MeasurementRequirementRow(_passFailString, _renderer);

                var requirement = GetValues(firstResultcriterion.PQCriteria);

                output.Requirement = _renderer.RenderValueRange(requirement, firstResultcriterion.UnitInfo);

                // Starting at the infinities lets the first finite value win. If no result has a
                // finite delta, both stay infinite and the measured bounds remain NaN.
                float minDelta = float.PositiveInfinity;
                float maxDelta = float.NegativeInfinity;
                int count = 0;
                int total = 0;
                foreach (var result in results)
                {
                    count = count + result.AllOutOfLimitDeltas.Length;
                    total = total + result.AllDeltas.Length;

                    var deltas = result.AllDeltas;

                    float min = float.NaN;
                    if (deltas.Any())
                    {
                        // Only finite values count. A result with none keeps NaN, and because NaN
                        // comparisons are false it leaves the running extremes unchanged.
                        if (!deltas.Where(x => x.Value.IsFinite()).IsEmpty())
                        {
                            min = deltas.Where(x => x.Value.IsFinite()).Min(x => x.Value);
                        }
                    }

                    if (min < minDelta)
                    {
                        minDelta = min;
                    }

                    float max = float.NaN;
                    if (deltas.Any())
                    {
                        if (!deltas.Where(x => x.Value.IsFinite()).IsEmpty())
                        {
                            max = deltas.Where(x => x.Value.IsFinite()).Max(x => x.Value);
                        }
                    }

                    if (max > maxDelta)
                    {
                        maxDelta = max;
                    }
                    if (result.AllOutOfLimitDeltas.Length != 0)
                    {
                        if (output.Passed)
                        {
                            output.Passed = false;
                        }
                    }
                }
                var measuredMin = double.NaN;
                var measuredMax = double.NaN;

                if (minDelta.IsFinite())
                {
                    // Deltas become absolute readings by adding the first result's reference
                    // value, the same base used for the requirement.
                    measuredMin = firstResultcriterion.PQCriteria.ReferenceValue + minDelta;
                }
                if (maxDelta.IsFinite())
                {
                    measuredMax = firstResultcriterion.PQCriteria.ReferenceValue + maxDelta;
                }

                output.Measured = _renderer.RenderValueRange(
                    new Range<double>(measuredMin, measuredMax), firstResultcriterion.UnitInfo);

                // The filter is evaluated again, and its first match supplies the interval counts.
                var firstResult = GetApplicableResults(resultsResults, _quantityType, percentile).FirstOrDefault();
                if (firstResult != null)
                {
                    // This is the share of considered intervals that stayed inside limits: 3 of
                    // 1000 outside gives 99.7. A zero interval count yields NaN or infinity from
                    // the float division rather than an exception.
                    var effectivenessPercent = (1 - firstResult.NumberOfIntervalsOutsideLimits / (float)(firstResult.NumberOfIntervalsConsidered)) * 100;
                    output.Effective = effectivenessPercent;
                }

                // The Interval column shows the percentile used to select the results.
                output.Interval = PowerView.Presentation.Localization.GetValueWithUnit(percentile, Unit.Percent);

                // The final verdict rests only on the total number of out-of-limit deltas across
                // matching results being zero.
                output.Passed = count == 0;

                return output;
            }

            private IEnumerable<PQCriteriaResult> GetApplicableResults(IEnumerable<PQCriteriaResult> resultsResults,
                QuantityType quantityType, double interval)
            {
                return resultsResults.Where(
                    x => x.QuantityInfo.QuantityType == quantityType && x.PQCriteria.Identifier == "Normal" && 
                         x.PQCriteria.PercentOfIntervalsToConsider == interval);
            }
        }

        /// <summary>
        /// Row builder for harmonic quantities. It selects results with identifier "Normal" at any
        /// percentage and ranges over the deltas returned by InLimitDeltas. It fails when a result
        /// has out-of-limit deltas or no finite minimum.
        /// </summary>
        public class RequirementRowFullFactory : IRequirementRowFactory
        {
            private readonly QuantityType _quantityType;
            private readonly IMeasurementRangeRenderer _renderer;
            private readonly IPassFailString _passFailString;

            public RequirementRowFullFactory(QuantityType quantityType, IMeasurementRangeRenderer renderer,
                IPassFailString passFailString)
            {
                _quantityType = quantityType;
                _renderer = renderer;
                _passFailString = passFailString;
            }

            private Range<double> GetValues(PQCriteria requirement)
            {
                double min = requirement.MinThreshold, max = requirement.MaxThreshold;

                min = requirement.ReferenceValue + min;
                max = requirement.ReferenceValue + max;

                return new Range<double>(min, max);
            }

            public MeasurementRequirementRow GetRow(IEnumerable<PQCriteriaResult> resultsResults)
            {
                var deltasCalculator = new InLimitDeltas();
                var results = GetApplicableResults(resultsResults, _quantityType);

                // First throws InvalidOperationException when no result matches, as in the limited
                // and normal builders.
                var firstResultcriterion = results.First();

                var output = new MeasurementRequirementRow(_passFailString, _renderer);
                
                var requirement = GetValues(firstResultcriterion.PQCriteria);

                output.Requirement = _renderer.RenderValueRange(requirement, firstResultcriterion.UnitInfo);

                float minDelta = float.PositiveInfinity;
                float maxDelta = float.NegativeInfinity;
                int count = 0;
                int total = 0;
                foreach (var result in results)
                {
                    count = count + result.AllOutOfLimitDeltas.Length;
                    total = total + result.AllDeltas.Length;

                    // Minimum and maximum come from this per-result delta set instead of
                    // AllDeltas, and the values are not filtered for finiteness.
                    var deltas = deltasCalculator.GetInLimitDeltas(result);

                    float min = float.NaN;
                    if (deltas.Any())
                    {
                        min = deltas.Min(x => x.Value);
                    }

                    if (min < minDelta)
                    {
                        minDelta = min;
                    }

                    float max = float.NaN;
                    if (deltas.Any())
                    {
                        max = deltas.Max(x => x.Value);
                    }

                    if (max > maxDelta)
                    {
                        maxDelta = max;
                    }
                    var outOfLimits = result.AllOutOfLimitDeltas.Length != 0;
                    // A result with an empty set or a non-finite minimum marks the row failed, in
                    // addition to any out-of-limit delta.
                    var isNan = !min.IsFinite();

                    if (outOfLimits || isNan)
                    {
                        if (output.Passed)
                        {
                            output.Passed = false;
                        }
                    }
                }
                var measuredMin = double.NaN;
                var measuredMax = double.NaN;

                if (minDelta.IsFinite())
                {
                    measuredMin = firstResultcriterion.PQCriteria.ReferenceValue + minDelta;
                }
                if (maxDelta.IsFinite())
                {
                    measuredMax = firstResultcriterion.PQCriteria.ReferenceValue + maxDelta;
                }

                output.Measured = _renderer.RenderValueRange(
                    new Range<double>(measuredMin, measuredMax), firstResultcriterion.UnitInfo);

                // Effectiveness here is the share of deltas inside limits: 5 of 200 outside gives
                // 97.5. With no deltas at all, the float division gives NaN.
                output.Effective = (1 - count / (float)total) * 100;
                output.Interval = PowerView.Presentation.Localization.GetValueWithUnit(100, Unit.Percent);

                // this prevents marking passed with 0 deltas measured
                output.Passed = (count == 0 && minDelta.IsFinite());

                return output;
            }

            private IEnumerable<PQCriteriaResult> GetApplicableResults(IEnumerable<PQCriteriaResult> resultsResults,
                QuantityType quantityType)
            {
                return resultsResults.Where(
                    x => x.QuantityInfo.QuantityType == quantityType && x.PQCriteria.Identifier == "Normal");
            }
        }

        /// <summary>
        /// Row builder for identifiers containing "Min". It ranges over all deltas and fails only
        /// when runs of consecutive out-of-limit deltas reach the length set by the injected
        /// calculator.
        /// </summary>
        public class RequirementRowLimitedFactory : IRequirementRowFactory
        {
            private readonly QuantityType _quantityType;
            private readonly IMeasurementRangeRenderer _renderer;
            private readonly IConsecutiveIntervalsCalculator _intervalsCalculator;
            private readonly IPassFailString _passFailString;
            public RequirementRowLimitedFactory(
                QuantityType qType,
                IMeasurementRangeRenderer renderer,
                IConsecutiveIntervalsCalculator intervalsCalculator,
                IPassFailString passFailString)
            {
                _quantityType = qType;
                _renderer = renderer;
                _intervalsCalculator = intervalsCalculator;
                _passFailString = passFailString;
            }
            private Range<double> GetValues(PQCriteria requirement)
            {
                double min = requirement.MinThreshold, max = requirement.MaxThreshold;

                min = requirement.ReferenceValue + min;
                max = requirement.ReferenceValue + max;

                return new Range<double>(min, max);
            }

            public MeasurementRequirementRow GetRow(IEnumerable<PQCriteriaResult> resultsResults)
            {
                var results = GetCriteria(resultsResults, _quantityType);

                var firstResultcriterion = results.First();

                var output = new MeasurementRequirementRow(_passFailString, _renderer);

                var requirement = GetValues(firstResultcriterion.PQCriteria);

                output.Requirement = _renderer.RenderValueRange(requirement, firstResultcriterion.UnitInfo);

                double minDelta = double.PositiveInfinity;
                double maxDelta = double.NegativeInfinity;
                int count = 0;
                int total = 0;
                int outOfLimitsDeltas = 0;
                foreach (var result in results)
                {
                    count = count + result.AllOutOfLimitDeltas.Length;
                    total = total + result.AllDeltas.Length;

                    // Min and Max here take every delta without a finiteness filter, and a result
                    // with no deltas makes them throw InvalidOperationException.
                    var min = result.AllDeltas.Min(x => x.Value);
                    if (min < minDelta)
                    {
                        minDelta = min;
                    }

                    var max = result.AllDeltas.Max(x => x.Value);
                    if (max > maxDelta)
                    {
                        maxDelta = max;
                    }
                    // Runs are counted per result and summed, each using the first result's
                    // quantity type. With a required length of 2, out-of-limit indices 3,4,8 give
                    // one run, while 3,5,8 give none.
                    outOfLimitsDeltas += _intervalsCalculator.GetNumberOfIntervals(result.AllOutOfLimitDeltas, firstResultcriterion.QuantityInfo.QuantityType);
                }
                var measuredMin = double.NaN;
                var measuredMax = double.NaN;

                if (minDelta.IsFinite())
                {
                    measuredMin = firstResultcriterion.PQCriteria.ReferenceValue + minDelta;
                }
                if (maxDelta.IsFinite())
                {
                    measuredMax = firstResultcriterion.PQCriteria.ReferenceValue + maxDelta;
                }

                output.Measured = _renderer.RenderValueRange(
                    new Range<double>(measuredMin, measuredMax), firstResultcriterion.UnitInfo);

                output.Effective = (1 - count / (float)total) * 100;
                // Isolated out-of-limit deltas do not fail the row; only qualifying runs do. A
                // non-finite minimum also fails it.
                output.Passed = (outOfLimitsDeltas == 0 && minDelta.IsFinite());
                // The Interval column shows a dash for this requirement.
                output.Interval = "-";
                return output;
            }

            private IEnumerable<PQCriteriaResult> GetCriteria(
                IEnumerable<PQCriteriaResult> resultsResults, QuantityType qType)
            {
                return resultsResults.Where(
                    x => x.QuantityInfo.QuantityType == qType && x.PQCriteria.Identifier.Contains("Min"));
            }
        }


        /// <summary>
        /// Row builder for results whose identifier contains "Normal". It ranges over finite deltas
        /// and passes only when no delta is out of limits.
        /// </summary>
        public class RequirementRowNormalFactory : IRequirementRowFactory
        {
            private readonly QuantityType _quantityType;
            private readonly IMeasurementRangeRenderer _renderer;
            private readonly IPassFailString _passFailString;

            public RequirementRowNormalFactory(QuantityType qType, IMeasurementRangeRenderer renderer,
                IPassFailString passFailString)
            {
                _quantityType = qType;
                _renderer = renderer;
                _passFailString = passFailString;
            }

            private Range<double> GetValues(PQCriteria requirement)
            {
                double min = requirement.MinThreshold, max = requirement.MaxThreshold;

                min = requirement.ReferenceValue + min;
                max = requirement.ReferenceValue + max;

                return new Range<double>(min, max);
            }

            public MeasurementRequirementRow GetRow(IEnumerable<PQCriteriaResult> resultsResults)
            {
                var results = GetCriteria(resultsResults, _quantityType);

                var firstResultcriterion = results.First();

                var output = new MeasurementRequirementRow(_passFailString, _renderer);

                var requirement = GetValues(firstResultcriterion.PQCriteria);
                output.Requirement = _renderer.RenderValueRange(requirement, firstResultcriterion.UnitInfo);
                // Starting at float.MaxValue and MinValue instead of the infinities. Each loop
                // pass either moves them to a real extreme or throws.
                float minDelta = float.MaxValue;
                float maxDelta = float.MinValue;
                int count = 0;
                int total = 0;
                foreach (var result in results)
                {
                    count = count + result.AllOutOfLimitDeltas.Length;
                    total = total + result.AllDeltas.Length;

                    // If a result has no finite delta, Min and Max over the empty filtered
                    // sequence throw InvalidOperationException, so no NaN reaches the measured
                    // range.
                    var min = result.AllDeltas.Where(x => x.Value.IsFinite()).Min(x => x.Value);
                    if (min < minDelta)
                    {
                        minDelta = min;
                    }

                    var max = result.AllDeltas.Where(x => x.Value.IsFinite()).Max(x => x.Value);
                    if (max > maxDelta)
                    {
                        maxDelta = max;
                    }
                }
                // The sums are narrowed to float before being widened back into the double range.
                var measuredMin = (float)(firstResultcriterion.PQCriteria.ReferenceValue + minDelta);
                var measuredMax = (float)(firstResultcriterion.PQCriteria.ReferenceValue + maxDelta);

                output.Measured = _renderer.RenderValueRange(
                    new Range<double>(measuredMin, measuredMax), firstResultcriterion.UnitInfo);

                // Effectiveness is delta-based, as in the full builder: the out-of-limit count
                // over the total delta count, in percent.
                output.Effective = (1 - count / (float)total) * 100;

                output.Passed = count == 0;
                output.Interval = PowerView.Presentation.Localization.GetValueWithUnit(100, Unit.Percent);
                return output;
            }

            private IEnumerable<PQCriteriaResult> GetCriteria(
                IEnumerable<PQCriteriaResult> resultsResults, QuantityType qType)
            {
                // Contains accepts any identifier holding "Normal", unlike the exact "Normal"
                // match in the predefined and full builders.
                return resultsResults.Where(
                    x => x.QuantityInfo.QuantityType == qType && x.PQCriteria.Identifier.Contains("Normal"));
            }
        }
    }
}
