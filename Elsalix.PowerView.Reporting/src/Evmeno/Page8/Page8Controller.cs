/*
 * Builds the model for a voltage harmonics report page, and the report variables drawn from that
 * model. The model holds a requirements table, a list of priced fault intervals, and up to three
 * voltage THD chart series. GetModel calls GetFaults, GetRequirements, GetCompUsd and
 * GetChartData. The wiring given to the constructor chooses the phase type of the chart channels
 * and whether phases 2 and 3 are charted. GetFaults merges the out-of-limit deltas of failed
 * harmonic and THD results, splits them with Slice by the count of intervals in 15 minutes, and
 * rates each group through GetDpas and GetDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.Page3;
using Elsalix.PowerView.Reporting.Evmeno.Page7;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.Presentation;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Evmeno.Page8
{
    public class Page8Controller : IGetPageModel<Page8Model>
    {
        /// <summary>
        /// GetModel and GetChartData read this, and GetFaults passes it to Page3Controller.GetEp.
        /// </summary>
        private readonly PhaseWiring _wiring;
        public Page8Controller(PhaseWiring wiring)
        {
            _wiring = wiring;
        }

        public Page8Model GetModel(ICriteriaResults results, ReportCriteria myReportCriteria)
        {

            // The Select is deferred, so s is set only when faults is enumerated. Each enumeration
            // (by GetCompUsd here and by the report later) sets it again on the same list items,
            // with the same numbers from 1.
            IEnumerable<Page8FaultyIntervalsModel> faults = GetFaults(results).Select((x, i) =>
            {
                x.s = i + 1;
                return x;
            });

            var chartDataRows = Enumerable.Empty<Common.Rows.ChartDataRow>();
            chartDataRows = GetChartData(1, results);
            
            var chartDataRows2 = Enumerable.Empty<Common.Rows.ChartDataRow>();
            var chartDataRows3 = Enumerable.Empty<Common.Rows.ChartDataRow>();

            // With OneWire wiring only phase 1 is charted, and Thd2 and Thd3 stay empty.
            if (_wiring != PhaseWiring.OneWire)
            {
                chartDataRows2 = GetChartData(2, results);
                chartDataRows3 = GetChartData(3, results);
            }

            return new Page8Model
            {
                SessionNumber = myReportCriteria.SessionNumberHarm,
                UnitCompensation = myReportCriteria.UnitCompensationHarmonics,
                Requirements = GetRequirements(results),
                Faults = faults,
                CompUsd = GetCompUsd(faults, myReportCriteria),
                OperatingCondition = myReportCriteria.OperatingConditionHarm,
                Thd1 = chartDataRows,
                Thd2 = chartDataRows2,
                Thd3 = chartDataRows3
            };
        }

        public IEnumerable<Common.Rows.ChartDataRow> GetChartData(int phaseNumber, ICriteriaResults results)
        {
            PhaseType phasetype = PhaseType.Phase;
            // OneWire and ThreePhase wiring read channels with PhaseType.PE. Every other wiring
            // reads PhaseType.Phase.
            if (_wiring == PhaseWiring.OneWire || _wiring == PhaseWiring.ThreePhase)
            {
                phasetype = PhaseType.PE;
            }

            // Both First calls throw when no THD channel matches this phase type and number, or
            // when that channel has no 10-minute measurement.
            float[] harmonicsMeasurement = results.Record.PQRecord.GetChannels(x =>
                x.QuantityInfo.QuantityType == QuantityType.VoltageTHD && x.QuantityInfo.PhaseType == phasetype && x.QuantityInfo.PhaseNumber == phaseNumber)
                .First().PQMeasurements.Where(x => x.IntervalType == IntervalType.Interval10Min).First().AsArray;

            // This thins the series. For example, 3000 values give skipNr 2, so 1500 points are
            // kept. 1000 values give 0, which is raised to 1, so all 1000 are kept.
            int skipNr = harmonicsMeasurement.Length / 1200;
            if (skipNr == 0)
            {
                skipNr = 1;
            }

            // The Select index i counts kept points, so i * skipNr maps each one back to its place
            // on the time axis. NaN values are charted as 0.
            return harmonicsMeasurement
                .Where((x, i) => i % skipNr == 0)
                .Select((x, i) => new Common.Rows.ChartDataRow()
                {
                    Value = Single.IsNaN(x) ? 0 : x,
                    Time = results.Record.PQTimeAxis.ActualDateTime[i * skipNr]
                });
        }

        private float GetCompUsd(IEnumerable<Page8FaultyIntervalsModel> page8FaultyModels, ReportCriteria criteria)
        {
            // Each fault interval adds energy times Ds times the unit rate. For example, energy 10
            // with Ds 0.25 at a rate of 0.2 adds 0.5.
            return page8FaultyModels.Select(x => x.ConsumedEnergy * x.Ds * criteria.UnitCompensationHarmonics).SumFinite();
        }

        private IEnumerable<Page8FaultyIntervalsModel> GetFaults(ICriteriaResults results)
        {
            var page8FaultyModels = new List<Page8FaultyIntervalsModel>();

            // Only failed harmonic and failed THD results are used. With none, no fault rows are
            // made.
            var quantities = GetPQResults(results).Where(x => !x.Passed).Union(GetTHDPQResults(results).Where(x => !x.Passed));

            if (!quantities.Any())
            {
                return Enumerable.Empty<Page8FaultyIntervalsModel>();
            }

            var intervalDuration = results.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;

            // This builds one DeltaInfo per measurement index. It keeps the value with the largest
            // magnitude among all failing results at that index, so -3 and 2 give -3. The
            // DeltaInfos are then ordered by index.
            var outOfLimits = quantities
                .SelectMany(x => x.AllOutOfLimitDeltas)
                .GroupBy(x => x.OriginalIndex)
                .Select(x => new DeltaInfo(x.Key, x.OrderByDescending(y => Math.Abs(y.Value)).First().Value, 0, 0))
                .OrderBy(x => x.OriginalIndex);

            var measurementEp = Page3Controller.GetEp(results, _wiring);

            // The slice size is 900 seconds divided by the interval length in integer division.
            // Intervals of 180 s give 5, and 600 s give 1. An interval under one second makes the
            // divisor 0, and the division throws.
            var faultIntervals = outOfLimits.Slice((int)TimeSpan.FromMinutes(15).TotalSeconds / (int)intervalDuration);

            foreach (var faultInterval in faultIntervals)
            {
                // A group's energy is the sum of Ep over all of its indexes. The group's first
                // element sets its time, and it also supplies the index rated by GetDpas.
                float eP = faultInterval.Select(x => measurementEp[x.OriginalIndex]).SumFinite();
                float dPAs = GetDpas(faultInterval.ElementAt(0), results);

                var faultIntervalModel = new Page8FaultyIntervalsModel
                {
                    FaultyTime = results.Record.PQTimeAxis.ActualDateTime[faultInterval.ElementAt(0).OriginalIndex],
                    ConsumedEnergy = eP,
                    DPAs = dPAs,
                    Ds = GetDs(dPAs),
                    EpUnit = Localization.GetUnit(measurementEp.UnitInfo)
                };

                page8FaultyModels.Add(faultIntervalModel);
            }

            return page8FaultyModels;
        }

        /// <summary>
        /// This squares the severity below 1 and caps it at 1. So 0.5 gives 0.25 and 1.2 gives 1. A
        /// negative value is squared to a positive one, so -0.5 gives 0.25.
        /// </summary>
        private float GetDs(float dpAs)
        {
            if (dpAs >= 1)
            {
                return 1;
            }

            return dpAs * dpAs;
        }

        /// <summary>
        /// This rates one measurement index. It adds the THD term to one third of the summed
        /// relative excesses of the harmonic deltas at that index. The THD term comes from the
        /// worst THD result of the whole record, so it is the same for every index.
        /// </summary>
        private float GetDpas(DeltaInfo deltaInfo, ICriteriaResults results)
        {
            // Lists that are null or empty are dropped before SelectMany, which would throw on a
            // null list.
            var deltas = GetPQResults(results)
                .Where(x => x.AllOutOfLimitDeltas != null && x.AllOutOfLimitDeltas.Any())
                .SelectMany(x => x.AllOutOfLimitDeltas)
                .Where(x => x.OriginalIndex == deltaInfo.OriginalIndex);

            var thd = GetTHDElement(results);
            float valDvi = 0;
            // The THD term adds only when the worst voltage THD result failed; for example, a measured
            // 10 against a limit of 8 gives (10 - 8) / 8 = 0.25.
            if (!thd.Status)
            {
                valDvi = (thd.MeasuredVi - thd.LimitVi) / thd.LimitVi;
            }

            // The divisor is 3 whatever the number of deltas, and an empty set gives 0. For
            // example, 6 over a threshold of 5 and 4.5 over 3 give (0.2 + 0.5) / 3 ≈ 0.233.
            double valDvIh = deltas.Sum(x => (x.MaxPositiveError - x.MaxThreshold) / x.MaxThreshold) / 3;
            return valDvi + (float)valDvIh;
        }

        private static IEnumerable<PQCriteriaResult> GetTHDPQResults(ICriteriaResults results)
        {
            return results.AnalysisResults.Results.Where(x => x.QuantityInfo.QuantityType == QuantityType.VoltageTHD);
        }

        private IEnumerable<PQCriteriaResult> GetPQResults(ICriteriaResults results)
        {
            return results.AnalysisResults.Results.Where(x => x.QuantityInfo.QuantityType == QuantityType.VoltageHarmonic);
        }

        /// <summary>
        /// The THD row always comes first. Then comes one row per harmonic number in ascending
        /// order, and each row is the result with the largest MaxRelativeError for that number.
        /// Where several phases report the same harmonic, only the worst one shows.
        /// </summary>
        private IEnumerable<Page8RequirementsModel> GetRequirements(ICriteriaResults results)
        {
            var page8RequirementsModels = new List<Page8RequirementsModel>();


            // Select worst case scenario, grouped by harmonic
            var harmonicRequirements = GetPQResults(results)
                .GroupBy(x => x.QuantityInfo.HarmonicNumber)
                .Select(x => x.OrderByDescending(y => y.MaxRelativeError).First());

            page8RequirementsModels.Add(GetTHDElement(results));
            foreach (var harmonic in harmonicRequirements.OrderBy(x => x.QuantityInfo.HarmonicNumber))
            {
                Page8RequirementsModel page8Requirement = new Page8RequirementsModel()
                {
                    Status = harmonic.Passed,
                    Harmonic = harmonic.QuantityInfo.HarmonicNumber.ToString(),
                    LimitVi = (float)harmonic.PQCriteria.MaxThreshold,
                    MeasuredVi = (float)harmonic.MaxPositiveError
                };
                page8RequirementsModels.Add(page8Requirement);
            }


            return page8RequirementsModels;
        }

        private static Page8RequirementsModel GetTHDElement(ICriteriaResults results)
        {
            // First throws when the analysis holds no voltage THD result, which stops GetRequirements
            // and GetDpas.
            PQCriteriaResult thd = GetTHDPQResults(results)
                .OrderByDescending(x => x.MaxRelativeError).First();

            return new Page8RequirementsModel
            {
                Status = thd.Passed,
                Harmonic = Localization.GetQuantityType(QuantityType.VoltageTHD),
                LimitVi = (float)thd.PQCriteria.MaxThreshold,
                MeasuredVi = (float)thd.MaxPositiveError
            };
        }

        /// <summary>
        /// This passes model values to the report under the Page8 category. Status is true only
        /// when every requirement row passed, the THD row included.
        /// </summary>
        public IEnumerable<StiVariable> GetVariables(Page8Model model, ReportCriteria myReportCriteria,
            ICriteriaResults results)
        {
            // The operating condition is passed as its display name rather than as the raw enum
            // value.
            var operatingCondition =
                new EnumTypeConverter(typeof(OperatingConditionHarm)).GetDisplayName(model.OperatingCondition);
            return new List<StiVariable>
            {
                new StiVariable("Page8", "SessionNumber_Harmonics", model.SessionNumber),
                new StiVariable("Page8", "Unit_CompensationHarmonics", model.UnitCompensationString),
                new StiVariable("Page8", "OperatingConditionHarmonics", operatingCondition),
                new StiVariable("Page8", "PassedHarmonics", model.Status),
                new StiVariable("Page8", "CompUsdHarmonics", model.CompUsdString)
            };
        }
    }

    public class Page8Model
    {
        public int SessionNumber { get; set; }
        public OperatingConditionHarm OperatingCondition { get; set; }
        public float UnitCompensation { get; set; }

        /// <summary>
        /// Status is computed from Requirements on each read, so Requirements must be set first. An
        /// empty list gives true.
        /// </summary>
        public bool Status => Requirements.All(x => x.Status);
        public float CompUsd { get; set; }

        public string CompUsdString
        {
            get
            {
                return $"{CompUsd.ToString("n2", System.Globalization.CultureInfo.CurrentCulture)} {OSResource.US_dollar}";
            }
        }

        public string UnitCompensationString
        {
            get
            {
                // For example, 0.2 gives "0.20" followed by the dollar resource text, a slash and
                // the kWh resource text.
                return $"{UnitCompensation.ToString("n2", System.Globalization.CultureInfo.CurrentCulture)} {OSResource.US_dollar} / " +
                    $"{OSResource.kWh}";
            }
        }

        public IEnumerable<Page8RequirementsModel> Requirements { get; set; }
        public IEnumerable<Page8FaultyIntervalsModel> Faults { get; set; }
        public IEnumerable<Common.Rows.ChartDataRow> Thd1 { get; set; }
        public IEnumerable<Common.Rows.ChartDataRow> Thd2 { get; set; }
        public IEnumerable<Common.Rows.ChartDataRow> Thd3 { get; set; }
    }
}
