/*
 * Builds the data for a voltage-quality report page from voltage criteria results: the limit and
 * percentage texts, the pass status, per-phase chart series and a numbered table of faulty
 * 15-minute blocks. GetModel is the entry point and calls every other helper. Most helpers go
 * through GetPQResults, which picks the voltage results sharing the smallest
 * PercentOfIntervalsToConsider. Faulty blocks merge the out-of-limit deltas of all phases, cut
 * them into blocks and price each block from apparent energy (GetEp) and a penalty factor
 * (CalculateAp). Each GetModel call also appends that voltage group to the public
 * VoltageCriteriaResults list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Common.Rows;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.Reporting.Evmeno.Page3
{
    public class Page3Controller : IGetPageModel<Page3Model>
    {
        /// <summary>
        /// Filled only by GetModel and never cleared here, so two GetModel calls leave two copies
        /// of the voltage group in this list.
        /// </summary>
        public readonly List<PQCriteriaResult> VoltageCriteriaResults = new List<PQCriteriaResult>();
        private readonly PhaseWiring _phaseWiring;

        public Page3Controller(PhaseWiring phaseWiring)
        {
            _phaseWiring = phaseWiring;
        }

        /// <summary>
        /// Throws through First if the results hold no voltage result or lack a channel the charts
        /// or GetEp need.
        /// </summary>
        public Page3Model GetModel(ICriteriaResults results, ReportCriteria criteria)
        {
            // Get faulty intervals
            var faultyIntervalModels = GetFaultyIntervals(results, criteria)
                                       .OrderBy(x => x.Time)
                                       .Select((x, i) =>
                                       {
                                           // The sequence is lazy, so GetFaultyIntervals runs
                                           // again and P is renumbered from 1 in time order on
                                           // each enumeration, including the one inside
                                           // GetCompUsd.
                                           x.P = i + 1;
                                           return x;
                                       });

            var results2 = Enumerable.Empty<ChartDataRow>();
            var results3 = Enumerable.Empty<ChartDataRow>();

            // Only to 3P4L and 3P3L
            if (_phaseWiring != PhaseWiring.OneWire)
            {
                // Phases 2 and 3 are only looked up for multi-wire setups, because GetChartData's
                // First would throw when a one-wire record has no such phase.
                results2 = GetChartData(results, 2, criteria);
                results3 = GetChartData(results, 3, criteria);
            }

            Page3Model model = new Page3Model
            {
                // Get the max difference
                MaxNegPosDifference = GetMaxNegPosDifference(results),

                // Get measured info
                Measured = GetMeasured(results, criteria),

                // Percent of Interval
                PercentOfInterval = GetPercentOfInterval(results),

                Status = Passed(results),

                // Get the faulty intervals
                FaultyIntervalModels = faultyIntervalModels,

                VoltPhase1 = GetChartData(results, 1, criteria),

                VoltPhase2 = results2,

                VoltPhase3 = results3,

                SessionNumber = criteria.SessionNumber,

                UnitCompensation = criteria.UnitCompensation.ToString(CultureInfo.CurrentCulture),

                CompUsd = 0
            };

            // Compensation stays 0 unless Ep is automatic.
            if (criteria.Ep == EpMode.Automatic)
            {
                model.CompUsd = GetCompUsd(faultyIntervalModels, criteria.UnitCompensation);
            }

            // Update the voltage criteria list
            VoltageCriteriaResults.AddRange(GetPQResults(results));

            return model;
        }

        private float GetCompUsd(IEnumerable<Page3FaultyIntervalsModel> page1FaultyIntervalModels, float unitCompensation)
        {
            // Each block costs Ep × Ap × unit compensation, for example 2 × 1.5 × 0.5 = 1.5, and
            // the costs are summed with SumFinite.
            return page1FaultyIntervalModels.Select(x => x.Ep * x.Ap * unitCompensation).SumFinite();
        }

        private IEnumerable<ChartDataRow> GetChartData(ICriteriaResults results, int phaseNumber, ReportCriteria criteria)
        {
            // Three-phase four-wire records are charted from line (phase-to-phase) channels;
            // one-wire and three-wire records use phase channels.
            PhaseType type = PhaseType.Line;
            if (_phaseWiring == PhaseWiring.OneWire || _phaseWiring == PhaseWiring.ThreeWire)
            {
                type = PhaseType.Phase;
            }

            var channelTypes = GetPQResults(results).First(x => x.QuantityInfo.PhaseNumber == phaseNumber && x.QuantityInfo.PhaseType == type);

            var channelDatas = channelTypes.AllDeltas.OrderBy(x => x.OriginalIndex);

            // Integer division thins the series to roughly 1200 points: 3000 deltas give skip 2
            // and 1500 points, while under 1200 deltas give 0, raised to 1 so every point is kept
            // and the modulo below never divides by zero.
            int skip = channelDatas.Count() / 1200;
            if (skip == 0)
            {
                skip = 1;
            }
            // Values become percent of nominal, so 241.5 V on 230 V nominal charts as 105; time
            // comes from the record's time axis at the delta's original index.
            return channelDatas.Where((x, i) => i % skip == 0)
                      .Select(x => new ChartDataRow
                       {
                           Value = (x.Value * 100 / criteria.NominalVoltage),
                           Time = results.Record.PQTimeAxis.ActualDateTime[x.OriginalIndex]
                       });
        }

        /// <summary>
        /// Groups voltage results by their interval percentage and returns the group with the
        /// smallest one; a group is never empty, but First throws when no voltage result exists.
        /// </summary>
        private static IEnumerable<PQCriteriaResult> GetPQResults(ICriteriaResults results)
        {
            return results.AnalysisResults.Results
                          .Where(x => x.QuantityInfo.QuantityType == QuantityType.Voltage)
                          .GroupBy(x => x.PQCriteria.PercentOfIntervalsToConsider)
                          .OrderBy(x => x.Key)
                          .First();
        }

        private string GetMeasured(ICriteriaResults results, ReportCriteria criteria)
        {
            var pqCriteriaResults = GetPQResults(results);

            float nominalVoltage = criteria.NominalVoltage;

            // The errors are offsets from nominal, so adding nominal gives absolute levels; with
            // 230 V nominal, +11.5 and −23 give 105 % and 90 %.
            double maxPositiveError = nominalVoltage + pqCriteriaResults.Max(x => x.MaxPositiveError);
            double maxNegativeError = (nominalVoltage + pqCriteriaResults.Min(x => x.MaxNegativeError)) * 100 / nominalVoltage;
            double percentIntervals = maxPositiveError * 100 / nominalVoltage;

            // Negative bound first: the example above prints "-10.00 % ÷ 5.00 %" (percentIntervals
            // holds the positive side).
            return string.Format(CultureInfo.InvariantCulture, "{0:0.00} % ÷ {1:0.00} %", maxNegativeError - 100, percentIntervals - 100);
        }

        private string GetMaxNegPosDifference(ICriteriaResults results)
        {
            var pqCriteria = GetPQResults(results).Select(x => x.PQCriteria).First();

            string diffFormatted = string.Format(CultureInfo.InvariantCulture,
                                                 "{0:0.00} % {2} ÷ {1:0.00} % {2}",
                                                 pqCriteria.MinThreshold,
                                                 pqCriteria.MaxThreshold,
                                                 OSResource.Unom);

            // Symmetric thresholds within 0.001, such as −10 and 10, collapse to the "± 10.00 %"
            // form; −10 and 5 keep both bounds.
            if (Math.Abs(Math.Abs(pqCriteria.MinThreshold) - Math.Abs(pqCriteria.MaxThreshold)) < 0.001)
            {
                diffFormatted = string.Format(CultureInfo.InvariantCulture, "± {0:0.00} % {1}", Math.Abs(pqCriteria.MinThreshold), OSResource.Unom);
            }

            return diffFormatted;
        }

        private string GetPercentOfInterval(ICriteriaResults results)
        {
            double percentIntervals = GetPQResults(results).Select(x => x.PQCriteria.PercentOfIntervalsToConsider).First();

            return string.Format(CultureInfo.InvariantCulture, "{0:0.00} % {1}", percentIntervals, OSResource.Of_interval);
        }

        private bool Passed(ICriteriaResults results)
        {
            // True only if every result in the group passed.
            return !GetPQResults(results).Select(x => x.Passed).Contains(false);
        }

        private static IEnumerable<DeltaInfo[]> CheckPercentage(ICriteriaResults results)
        {
            int maxIntervals = results.Record.PQTimeAxis.ActualDateTime.Length;
            double percentIntervals = GetPQResults(results).ElementAt(0).PQCriteria.PercentOfIntervalsToConsider;

            // Rounds down, then up to a multiple of 3: 1000 intervals at 95 % give 950, raised to
            // 951.
            int numberOfIntervalsToConsider = (int)(maxIntervals * percentIntervals / 100);
            while (numberOfIntervalsToConsider % 3 != 0)
            {
                numberOfIntervalsToConsider++;
            }

            IEnumerable<PQCriteriaResult> pqCriteriasResults = GetPQResults(results)
                                                                   .Where(x => x.AllOutOfLimitDeltas != null && x.AllOutOfLimitDeltas.Any());

            if (!pqCriteriasResults.Any())
            {
                return Enumerable.Empty<DeltaInfo[]>();
            }

            // Keeps only deltas whose index falls below that count, one array per result that has
            // out-of-limit deltas.
            return pqCriteriasResults.Select(x => x.AllOutOfLimitDeltas.Where(y => y.OriginalIndex < numberOfIntervalsToConsider).ToArray()).ToList();
        }

        private IEnumerable<Page3FaultyIntervalsModel> GetFaultyIntervals(ICriteriaResults results, ReportCriteria criteria)
        {
            // Check percentage of voltage interval in all phases.
            var checkPercentage = CheckPercentage(results);

            // Any is true whenever some result has out-of-limit deltas, even if none fall under
            // the index cut.
            if (!checkPercentage.Any())
            {
                return Enumerable.Empty<Page3FaultyIntervalsModel>();
            }

            List<Page3FaultyIntervalsModel> intervals = new List<Page3FaultyIntervalsModel>();
            PQMeasurement epMeas = GetEp(results, _phaseWiring);

            IEnumerable<PQCriteriaResult> pqCriteriasResults = GetPQResults(results)
                                                                   .Where(x => x.AllOutOfLimitDeltas != null && x.AllOutOfLimitDeltas.Any());

            Double intervalDuration = results.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;

            if (!pqCriteriasResults.Any())
            {
                return Enumerable.Empty<Page3FaultyIntervalsModel>();
            }

            // Merges phases per interval index, keeping the delta of largest magnitude: −12 and 8
            // at one index give −12.
            var values = pqCriteriasResults.SelectMany(x => x.AllOutOfLimitDeltas)
                                      .GroupBy(x => x.OriginalIndex).Select(
                                           x => new DeltaInfo(x.Key, x.OrderByDescending(y => Math.Abs(y.Value)).First().Value))
                                      .OrderBy(x => x.OriginalIndex);

            // Number of intervals in 15 minutes: 10-second intervals give 90, 60-second give 15; a
            // duration under 1 second makes the divisor 0 and throws.
            int cutPoint = (int)TimeSpan.FromMinutes(15).TotalSeconds / (int)intervalDuration;

            var slicedValues = values.Slice(cutPoint);
            foreach (IEnumerable<DeltaInfo> slice in slicedValues)
            {
                DeltaInfo[] deltas = slice as DeltaInfo[] ?? slice.ToArray();

                // The block's voltage deviation is taken from its first delta only, as percent of
                // nominal.
                var diffPercent = deltas.ElementAt(0).Value * 100 / criteria.NominalVoltage;

                // Only full-size slices become rows; a shorter slice is dropped.
                if (slice.Count() == cutPoint)
                {
                    // Ep is the sum of the energy measurement at each delta's interval index.
                    float epResult = deltas.Select(x => epMeas[x.OriginalIndex]).SumFinite();
                    Page3FaultyIntervalsModel model = new Page3FaultyIntervalsModel
                    {
                        // Date
                        Time = results.Record.PQTimeAxis.ActualDateTime[deltas.ElementAt(deltas.Length - 1).OriginalIndex],

                        // VpDiff
                        VpDiff = diffPercent,

                        // Ap
                        Ap = CalculateAp(diffPercent, criteria.OperatingCondition),

                        Ep = epResult,
                        EpUnit = Localization.GetUnit(epMeas.UnitInfo)
                    };
                    intervals.Add(model);
                }
            }

            return intervals;
        }

        public static PQMeasurement GetEp(ICriteriaResults results, PhaseWiring phaseWiring)
        {
            // Energy comes from the totals channel, or from phase 1 when the wiring is one-wire.
            Predicate<PQChannel> selectorPhase = channel => channel.QuantityInfo.PhaseType == PhaseType.Totals;
            if (phaseWiring == PhaseWiring.OneWire)
            {
                selectorPhase = channel => channel.QuantityInfo.PhaseType == PhaseType.Phase && channel.QuantityInfo.PhaseNumber == 1;
            }

            // First throws if no apparent-energy channel or no normal-interval measurement exists.
            PQMeasurement epMeas = results.Record.PQRecord.GetChannels(
                                              x => selectorPhase(x)
                                                   && x.QuantityInfo.QuantityType ==
                                                   QuantityType.Apparent_RMS_Energy_Bins)
                                          .First()
                                          .GetMeasurements(x => x.IntervalType == IntervalType.Normal).First();
            return epMeas;
        }

        private static float CalculateAp(float vpDiff, OperatingCondition condition)
        {
            if (condition == OperatingCondition.Urban)
            {
                // Urban: deviations between 5 and 7.5 % weigh 1, above 7.5 % weigh 2 plus the
                // excess, so 9 % gives 3.5.
                if (5 < Math.Abs(vpDiff) && Math.Abs(vpDiff) < 7.5)
                {
                    return 1;
                }
                if (7.5 < Math.Abs(vpDiff))
                {
                    return (float)(2 + Math.Abs(vpDiff) - 7.5);
                }
            }
            else if (condition == OperatingCondition.Rural || condition == OperatingCondition.UrbanRural)
            {
                // Rural and mixed use 7.5 and 10 %: 12 % gives 2 + 2 = 4.
                if (7.5 < Math.Abs(vpDiff) && Math.Abs(vpDiff) < 10)
                {
                    return 1;
                }
                if (10 < Math.Abs(vpDiff))
                {
                    return (float)(2 + Math.Abs(vpDiff) - 10);
                }
            }
            // Reached for other conditions and for deviations at or below the lower bound or
            // exactly on 7.5 (urban) or 10 (rural), so one such block makes GetModel throw.
            throw new NotImplementedException("Missing condition for Ap. Report pag1 1. vpDiff: " + vpDiff);
        }
    }
}
