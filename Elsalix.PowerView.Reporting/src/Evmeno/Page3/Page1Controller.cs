/*
 * Builds the data for one report page from voltage criteria results: a pass status, threshold and
 * measured-range strings, down-sampled per-phase voltage charts, and a list of faulty 15-minute
 * intervals with their compensation. GetModel is the entry point. Nearly every helper re-derives
 * the same voltage result set through GetPQResults, which keeps only the group with the smallest
 * PercentOfIntervalsToConsider. Faulty intervals come from out-of-limit deltas merged across
 * phases and cut into 15-minute runs, then weighted by active energy from GetEp and a factor from
 * CalculateAp. GetVariables turns a finished model into Stimulsoft report variables.
 */
namespace Elsalix.PowerView.Reporting.Evmeno.Page3 {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Elsalix.PowerView.PQ;
    using Elsalix.PowerView.Presentation;
    using Elsalix.PowerView.Reporting.Evmeno.Intro;
    using Elsalix.PowerView.Reporting.Evmeno.Resources;
    using Elsalix.PowerView.Reporting.Common.Interfaces;
    using Elsalix.PowerView.V3.Common.Extensions;

    using Stimulsoft.Report.Dictionary;

    public class Page1Controller : IGetPageModel<Page1Model> {
        /// <summary>
        /// Wiring decides which channel type (Phase or Line) is charted and searched for active
        /// power, and whether phases 2 and 3 are charted at all.
        /// </summary>
        private readonly PhaseWiring _phaseWiring;

        /// <summary>
        /// GetModel appends to this list and nothing here clears it, so each call adds another copy
        /// of the voltage results.
        /// </summary>
        public readonly List<PQCriteriaResult> VoltageCriteriaResults = new List<PQCriteriaResult>();

        public Page1Controller(PhaseWiring phaseWiring) {
            _phaseWiring = phaseWiring;
        }

        public Page1Model GetModel(ICriteriaResults results, ReportCriteria criteria) {
            // The query is deferred, so P is assigned 1-based in time order every time it is
            // enumerated, both by GetCompUsd below and by later readers of FaultyIntervalModels.
            var faultyIntervalModels = GetFaultyIntervals(results, criteria)
                                    .OrderBy(x => x.Time)
                                    .Select((x, i) => {
                                        x.P = (i + 1);
                                        return x;
                                    });
            var chartData2 = Enumerable.Empty<ChartDataRow>();
            var chartData3 = Enumerable.Empty<ChartDataRow>();

            // One-wire wiring has a single phase, so the phase 2 and 3 charts stay empty.
            if (_phaseWiring != PhaseWiring.OneWire) {
                chartData2 = GetChartData(results, 2, criteria);
                chartData3 = GetChartData(results, 3, criteria);
            }

            var model = new Page1Model {
                MaxNegPosDifference = GetMaxNegPosDifference(results),
                Measured = GetMeasured(results, criteria),
                PercentOfInterval = GetPercentOfInterval(results),
                Status = Passed(results),
                FaultyIntervalModels = faultyIntervalModels,
                VoltPhase1 = GetChartData(results, 1, criteria),
                VoltPhase2 = chartData2,
                VoltPhase3 = chartData3,
                SessionNumber = criteria.SessionNumber,
                UnitCompensation = criteria.UnitCompensation.ToString(CultureInfo.CurrentCulture),
                CompUsd = 0f
            };
            // Compensation is computed only in automatic mode; otherwise CompUsd stays 0.
            if (criteria.Ep == EpMode.Automatic) {
                model.CompUsd = GetCompUsd(faultyIntervalModels, criteria.UnitCompensation);
            }
            VoltageCriteriaResults.AddRange(GetPQResults(results));
            return model;
        }

        private float GetCompUsd(IEnumerable<Page1FaultyIntervalModel> page1FaultyIntervalModels, float unitCompensation) {
            // Each faulty interval contributes Ep × Ap × unit price; for example Ep 10, Ap 1.5 and
            // price 0.2 give 3.
            return page1FaultyIntervalModels.Sum(x => x.Ep * x.Ap * unitCompensation);
        }


        private IEnumerable<ChartDataRow> GetChartData(ICriteriaResults results, int phaseNumber, ReportCriteria criteria) {
            var phase = PhaseType.Phase;
            // OneWire and ThreePhaseLime chart the Line channel with the requested number instead
            // of the Phase channel.
            if (_phaseWiring == PhaseWiring.OneWire || _phaseWiring == PhaseWiring.ThreePhaseLime) {
                phase = PhaseType.Line;
            }

            // First throws if no voltage result matches both the phase number and the phase type.
            var deltaInfos = GetPQResults(results)
                .First(x => x.QuantityInfo.PhaseNumber == phaseNumber && x.QuantityInfo.PhaseType == phase)
                .AllDeltas
                .OrderBy(x => x.OriginalIndex);

            // Down-samples to roughly 1200 points: 3000 deltas give skip 2 and 1500 points, while
            // any count below 2400 gives skip 1 and keeps every point.
            int skip = deltaInfos.Count()/1200;
            if (skip == 0) {
                skip = 1;
            }

            // Values become percent of nominal (241.5 V on 230 V gives 105) and are timed by the
            // record's time axis at the delta's original index.
            return deltaInfos.Where((x, i) => i%skip == 0)
                             .Select(x => new ChartDataRow {
                                                                    Value = x.Value*100f/criteria.NominalVoltage,
                                                                    Time = results.Record.PQTimeAxis.ActualDateTime[x.OriginalIndex]
                                                                });
        }

        /// <summary>
        /// The report template looks these values up by the category "Page1" and the given names.
        /// The unit text is built from the localized dollar and kWh resources.
        /// </summary>
        public IEnumerable<StiVariable> GetVariables(Page1Model model) {
            var variables = new List<StiVariable>();
            variables.Add(new StiVariable("Page1", "MaxNegPosDifference", model.MaxNegPosDifference));
            variables.Add(new StiVariable("Page1", "PercentOfInterval", model.PercentOfInterval));
            variables.Add(new StiVariable("Page1", "Measured", model.Measured));
            variables.Add(new StiVariable("Page1", "Status", model.Status));
            variables.Add(new StiVariable("Page1", "Session_Number", model.SessionNumber));
            variables.Add(new StiVariable("Page1", "Unit_Compensation", model.UnitCompensation + " " + OSResource.US_dollar + "/ " + OSResource.kWh));
            variables.Add(new StiVariable("Page1", "Comp_Usd_Page1", model.CompUsdString));
            return variables;
        }

        private static IEnumerable<PQCriteriaResult> GetPQResults(ICriteriaResults results) {
            // Keeps only voltage results and picks the group with the smallest
            // PercentOfIntervalsToConsider; First throws when there are no voltage results.
            return results.AnalysisResults.Results
                          .Where(x => x.QuantityInfo.QuantityType == QuantityType.Voltage)
                          .GroupBy(x => x.PQCriteria.PercentOfIntervalsToConsider)
                          .OrderBy(x => x.Key)
                          .First();
        }

        private string GetMeasured(ICriteriaResults results, ReportCriteria criteria) {
            var rmsCrit = GetPQResults(results);

            var nominal = (float)criteria.NominalVoltage;
            // Errors are offsets from nominal. With 230 V nominal, a smallest negative error of
            // -11.5 and a largest positive error of 9.2 give 95 % and 104 %, printed as "-5.00 % ÷
            // 4.00 %" after subtracting 100.
            var maxPlus = nominal + rmsCrit.Max(x => x.MaxPositiveError);
            var maxMinus = (nominal + rmsCrit.Min(x => x.MaxNegativeError))*100/nominal;
            var maxPlusPercent = maxPlus*100/nominal;

            var measured = string.Format(NumberFormatInfo.InvariantInfo, "{0:0.00} % ÷ {1:0.00} %", maxMinus - 100, maxPlusPercent - 100);
            return measured;
        }

        private string GetMaxNegPosDifference(ICriteriaResults results) {
            // Thresholds come from the criteria of the first result in the group only.
            var crit = GetPQResults(results).Select(x => x.PQCriteria).First();
            var criteria = string.Format(NumberFormatInfo.InvariantInfo, "{0:0.00} % {2} ÷ {1:0.00} % {2}", crit.MinThreshold, crit.MaxThreshold, OSResource.Unom);

            // Limits with equal magnitudes (within 0.001, such as -10 and 10) collapse to "± 10.00
            // %" followed by the Unom resource.
            if (Math.Abs(Math.Abs(crit.MinThreshold) - Math.Abs(crit.MaxThreshold)) < 0.001) {
                criteria = string.Format(NumberFormatInfo.InvariantInfo, "± {0:0.00} % {1}", Math.Abs(crit.MinThreshold), OSResource.Unom);
            }
            return criteria;
        }

        private string GetPercentOfInterval(ICriteriaResults results) {
            var crit = GetPQResults(results).Select(x => x.PQCriteria.PercentOfIntervalsToConsider).First();
            var criteria = string.Format(NumberFormatInfo.InvariantInfo, "{0:0.00} % {1}", crit, OSResource.Of_interval);
            return criteria;
        }

        private bool Passed(ICriteriaResults results) {
            var rmsCrit = GetPQResults(results);

            // True unless some result failed; an empty group also yields true.
            var status = !rmsCrit.Select(x => x.Passed).Contains(false);
            return status;
        }

        private static IEnumerable<DeltaInfo[]> CheckPercentage(ICriteriaResults results) {
            int measurementsInInterval = results.Record.PQTimeAxis.ActualDateTime.Length;

            // The count of considered measurements is a percentage of the whole time axis, rounded
            // down and then up to a multiple of 3: 1000 measurements at 95 % give 950, which is
            // raised to 951.
            double percentOfIntervalToConsider = GetPQResults(results).ElementAt(0).PQCriteria.PercentOfIntervalsToConsider;
            int numberOfIntervalsToConsider = (int)((measurementsInInterval * percentOfIntervalToConsider) / 100.0);

            while (numberOfIntervalsToConsider % 3 != 0) {
                numberOfIntervalsToConsider++;
            }

            // Only results that have out-of-limit deltas take part. With none, the empty sequence
            // tells GetFaultyIntervals there is nothing to report.
            var deltaInfos = from c in GetPQResults(results)
                             where c.AllOutOfLimitDeltas != null && c.AllOutOfLimitDeltas.Any()
                             select c;

            if (!deltaInfos.Any()) {
                return Enumerable.Empty<DeltaInfo[]>();
            }

            // For each result, keeps only the deltas whose index falls before that cut-off. ToList
            // materializes the arrays so the caller can enumerate them more than once.
            return
                deltaInfos
                .Select(x => x.AllOutOfLimitDeltas
                                .Where(y => y.OriginalIndex < numberOfIntervalsToConsider)
                                .ToArray())
                .ToList();
        }

        public IEnumerable<Page1FaultyIntervalModel> GetFaultyIntervals(ICriteriaResults results, ReportCriteria criteria) {
            var deltasToConsider = CheckPercentage(results);
            // Returns early when every per-result array is empty after the cut-off.
            if (!deltasToConsider.Any(x => x.Any())) {
                return Enumerable.Empty<Page1FaultyIntervalModel>();
            }

            var doneIntervals = new List<Page1FaultyIntervalModel>();
            // epMeas is indexed below by each delta's OriginalIndex, the same index used for the
            // time axis.
            var epMeas = GetEp(results, _phaseWiring);

            var pqResults = from c in GetPQResults(results)
                            where c.AllOutOfLimitDeltas != null && c.AllOutOfLimitDeltas.Any()
                            select c;
                      
            // Used as the interval length in seconds when i15 is computed below.
            double minuteInSeconds = results.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;

            if (!pqResults.Any()) {
                return Enumerable.Empty<Page1FaultyIntervalModel>();
            }
            // Deltas at the same index from different phases merge into one. The merged delta
            // keeps the signed value with the largest magnitude (-12 beats 9), and the results are
            // sorted by index.
            var deltaInfos =
               deltasToConsider
                    .SelectMany(x => x)
                    .GroupBy(x => x.OriginalIndex)
                    .Select(x => new DeltaInfo(x.Key, x.OrderByDescending(y => Math.Abs(y.Value)).First().Value, 0, 0))
                    .OrderBy(x => x.OriginalIndex);

            // Measurements per 15 minutes: 900 seconds over a 60-second interval gives 15, and
            // over a 600-second interval gives 1.
            var i15 = (int)TimeSpan.FromMinutes(15).TotalSeconds / (int)minuteInSeconds;
            
            var deltaSlices = deltaInfos.Slice(i15);
            
            foreach (var deltaSlice in deltaSlices) {
                var deltas = deltaSlice as DeltaInfo[] ?? deltaSlice.ToArray();
                // The deviation reported for a slice is that of its first delta, as percent of
                // nominal.
                var vpDiff = deltas.ElementAt(0).Value * 100f / criteria.NominalVoltage;
                // if 15 minute interval is filled with all out of limit values
                if (deltaSlice.Count() == i15) {
                    // The interval's energy is the sum of epMeas at each delta's index, and the
                    // row is stamped with the time of the slice's last delta.
                    var ep = deltas.Select(x => epMeas[x.OriginalIndex]).Sum();
                    var fi = new Page1FaultyIntervalModel {
                                                              Time = results.Record.PQTimeAxis.ActualDateTime[deltas.ElementAt(deltas.Length - 1).OriginalIndex],
                                                              VpDiff = vpDiff,
                                                              Ap = CalculateAp(vpDiff, criteria.OperatingCondition),
                                                              Ep = ep,
                                                              EpUnit = Localization.GetUnit(epMeas.UnitInfo)
                                                          };
                    doneIntervals.Add(fi);
                }
            }
            return doneIntervals;
        }

        public static PQMeasurement GetEp(ICriteriaResults results, PhaseWiring phaseWiring) {
            // Normally any Phase channel carrying active power qualifies, but OneWire uses Line
            // channel 1. The first match's first 15-minute measurement is returned, and First
            // throws if none exists.
            Predicate<PQChannel> pred = channel => channel.QuantityInfo.PhaseType == PhaseType.Phase;
            if (phaseWiring == PhaseWiring.OneWire) {
                pred = channel => channel.QuantityInfo.PhaseType == PhaseType.Line      && channel.QuantityInfo.PhaseNumber == 1;
            }

            return results.Record.PQRecord.GetChannels(x => pred(x) && x.QuantityInfo.QuantityType == QuantityType.ActivePower)
                          .First().GetMeasurements(x => x.IntervalType == IntervalType.Interval15Min).First();
        }

        public static float CalculateAp(float vpDiff, OperatingCondition condition) {
            if (condition == OperatingCondition.Urban) {
                // Urban: magnitudes strictly between 5 and 7.5 score 1. Above 7.5 the factor grows
                // from 2, so 9 % gives 2 + 9 - 7.5 = 3.5.
                if (5f < Math.Abs(vpDiff) && Math.Abs(vpDiff) < 7.5) {
                    return 1.0f;
                }
                if (7.5 < Math.Abs(vpDiff)) {
                    return (2 + Math.Abs(vpDiff) - 7.5f);
                }
            } else if (condition == OperatingCondition.Rural || condition == OperatingCondition.UrbanRural) {
                // Rural and UrbanRural use 7.5 and 10 as bounds: 12 % gives 2 + 12 - 10 = 4.
                if (7.5 <Math.Abs(vpDiff) && Math.Abs(vpDiff) < 10) {
                    return 1.0f;
                }
                if (10 <Math.Abs(vpDiff)) {
                    return (2 + Math.Abs(vpDiff) - 10);
                }
            }
            // Any other condition reaches this exception. So does any magnitude outside these open
            // ranges, such as exactly 7.5 or anything 5 or below under Urban.
            throw new NotImplementedException("Missing condition for Ap. Report pag1 1. vpDiff: " + vpDiff);
        }
    }
}
