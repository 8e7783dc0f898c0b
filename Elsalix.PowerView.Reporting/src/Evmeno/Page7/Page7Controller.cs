/*
 * Builds the Pst flicker page of the report. GetModel turns out-of-limit Pst deltas into numbered
 * 15-minute faulty intervals with energy and a Cr weight, sums a compensation amount, and thins
 * each phase's Pst series into chart rows. GetVariables then exposes Page7Model values as
 * Stimulsoft variables. The wiring given to the constructor decides whether phases 2 and 3 are
 * charted.
 */
using DevExpress.XtraEditors;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Common.Rows;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.Page3;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Elsalix.PowerView.V3.Common.Extensions;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Reporting.Evmeno.Page7
{
    public class Page7Controller : IGetPageModel<Page7Model>
    {
        readonly PhaseWiring _phaseWiring;
        public Page7Controller(PhaseWiring phaseWiring)
        {
            _phaseWiring = phaseWiring;
        }
        public Page7Model GetModel(ICriteriaResults evmenoCriteriaResults, ReportCriteria myReportCriteria)
        {
            // Select is lazy, so r, the 1-based position, is assigned again each time
            // FaultyIntervals is enumerated, including inside GetCompUsd.
            var page7FaultyIntervalModels = GetFaultyIntervals(evmenoCriteriaResults).Select((x, i) =>
            {
                x.r = i + 1;
                return x;
            });
            var flickerPhase1 = GetChartData(evmenoCriteriaResults, 1);
            var flickerPhase2 = Enumerable.Empty<ChartDataRow>();
            var flickerPhase3 = Enumerable.Empty<ChartDataRow>();
            // For one-wire wiring, phases 2 and 3 stay empty sequences, not null.
            if (_phaseWiring != PhaseWiring.OneWire)
            {
                flickerPhase2 = GetChartData(evmenoCriteriaResults, 2);
                flickerPhase3 = GetChartData(evmenoCriteriaResults, 3);
            }
            var output = new Page7Model
            {
                SessionNumber = myReportCriteria.SessionNumberPst,
                UnitCompensation = myReportCriteria.UnitCompensationFlicker,
                Measured = GetMeasured(evmenoCriteriaResults),
                FaultyIntervals = page7FaultyIntervalModels,
                CompUsd = GetCompUsd(page7FaultyIntervalModels, myReportCriteria),
                FlickerPhase1 = flickerPhase1,
                FlickerPhase2 = flickerPhase2,
                FlickerPhase3 = flickerPhase3
            };
            return output;
        }

        private float GetCompUsd(IEnumerable<Page7FaultyIntervalsModel> page7FaultyIntervalModels, ReportCriteria criteria)
        {
            // Compensation adds rate × Cr × energy for each interval; for example, rate 0.1, Cr
            // 0.25 and energy 40 add 1.0.
            return page7FaultyIntervalModels.Select(x => criteria.UnitCompensationFlicker* x.Cr * x.ConsumedEnergy).SumFinite();
        }

        private IEnumerable<Page7FaultyIntervalsModel> GetFaultyIntervals(ICriteriaResults results)
        {
            var output = new List<Page7FaultyIntervalsModel>();
            var epMeas = Page3Controller.GetEp(results, _phaseWiring);
            // Only Pst results that have out-of-limit deltas count; with none, no interval is
            // produced and Page7Model.Status becomes true.
            var pqResults = GetPQResults(results).Where(x => x.OutOfLimitDeltasNotPercentZero != null && x.OutOfLimitDeltasNotPercentZero.Any()).ToList();

            if (!pqResults.Any())
            {
                return Enumerable.Empty<Page7FaultyIntervalsModel>();
            }

            // Deltas from all Pst results are merged per sample index, keeping the value farthest
            // from zero, so 1.4 and -1.8 at one index keep -1.8; the merged deltas are then sorted
            // by index.
            var allOutDeltas = pqResults.SelectMany(x => x.OutOfLimitDeltasNotPercentZero)
                .GroupBy(x => x.OriginalIndex).Select(x => new DeltaInfo(x.Key,x.OrderByDescending(y=>Math.Abs(y.Value)).First().Value, 0f, 0d))
                .OrderBy(x => x.OriginalIndex);

            // The slice size is the number of intervals in 15 minutes, by integer division: an
            // IntervalDuration of 60 gives 900 / 60 = 15.
            var slices = allOutDeltas.Slice((int)TimeSpan.FromMinutes(15).TotalSeconds/(int)results.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration);

            foreach (var item in slices)
            {
                // Energy sums Ep at every delta index in the slice, while time, Pst and Cr come
                // from the slice's first delta only.
                var consumedEnergy = item.Select(x => epMeas[x.OriginalIndex]).SumFinite();
                var deltaValue = item.ElementAt(0).Value;

                var finalPage7FaultyIntervalsModel = new Page7FaultyIntervalsModel()
                {
                    Time = results.Record.PQTimeAxis.ActualDateTime[item.ElementAt(0).OriginalIndex],
                    Cr = GetCr(deltaValue),
                    Pst = deltaValue,
                    ConsumedEnergy = consumedEnergy,
                    EpUnit = Localization.GetUnit(epMeas.UnitInfo)
                };
                output.Add(finalPage7FaultyIntervalsModel);
            }

            return output;
        }

        private IEnumerable<ChartDataRow> GetChartData(ICriteriaResults results, int phaseNumber)
        {
            var wiringType = results.Record.GetPhaseWiring();
            var allData = GetData(results.Record, wiringType);

            // Single throws unless exactly one measurement matches the phase; the wiring here
            // comes from the record, not from the constructor.
            var data = allData.Single(x => x.QuantityInfo.PhaseNumber == phaseNumber);
            var maxNoOfDots = 1200;

            // Keeps every skip-th sample: 3000 samples give skip 2 and 1500 points, while fewer
            // than 1200 give 0, which is raised to 1 to keep all samples and avoid a modulo by
            // zero.
            var skip = data.Length / maxNoOfDots;
            if (skip==0)
            {
                skip = 1;
            }


            // The second index counts kept points, so i * skip maps back to the original sample's
            // time; NaN is plotted as 0.
            return data.AsArray.Where((x,i) => i % skip == 0).
                Select((x, i) => new ChartDataRow()
                {
                    Value = float.IsNaN(x) ? 0 : x,
                    Time = results.Record.PQTimeAxis.ActualDateTime[i * skip]
                });
        }

        private float GetCr(float currentFlickerValue)
        {
            // Cr is 1 once the value reaches 2, otherwise the square of the value minus 1: 1.5
            // gives 0.25 and 2.5 gives 1. A NaN fails both tests and reaches the exception.
            var valueDiv100 = currentFlickerValue - 1;
            if (valueDiv100 >= 1)
            {
                return 1;
            }

            if (valueDiv100 < 1)
            {
                return valueDiv100 * valueDiv100;
            }

            throw new ArgumentException("dfp invalid value");
        }

        public string GetMeasured(ICriteriaResults results)
        {
            // Takes the largest MaxPositiveErrorStandard over all Pst results and formats it
            // invariantly, so 0.873 becomes "< 0.87 ".
            var maxPositiveErrorStandard = GetPQResults(results).Select(x => x.MaxPositiveErrorStandard).Max();

            return string.Format(NumberFormatInfo.InvariantInfo,"< {0:0.00} ", maxPositiveErrorStandard);
        }
        private IEnumerable<PQCriteriaResult> GetPQResults(ICriteriaResults results)
        {
            return results.SpecialResults.Results.Where(x => x.QuantityInfo.QuantityType == QuantityType.FlickerPST);
        }

        public IEnumerable<StiVariable> GetVariables(Page7Model model,ReportCriteria myReportCriteria,ICriteriaResults results)
        {
            // Status and CompUsd go to the Page4 category, the rest to Page7.
            var output = new List<StiVariable>
            {
                new StiVariable("Page7", "SessionNumber_Flicker", model.SessionNumber),
                new StiVariable("Page7", "Unit_CompensationFlicker", model.UnitCompensationString),
                new StiVariable("Page7", "MeasuredFlicker", model.Measured),
                new StiVariable("Page4", "PassedFlicker", model.Status),
                new StiVariable("Page4", "CompUsdFlicker", model.CompUsdString)
            };
            return output;
        }


        public static IEnumerable<PQMeasurement> GetData(PQDataSingleRecord singleRec, PhaseWiring wiring)
        {
            // One- and two-wire records use averaged Pst channels, other wirings the Neutral phase
            // type; only Avg200Ms measurements are kept.
            var phasetype = PhaseType.Neutral;
            if (wiring == PhaseWiring.OneWire || wiring == PhaseWiring.TwoWire)
            {
                phasetype = PhaseType.Avg;
            }

            return singleRec.PQRecord.GetChannels(
                    x => x.QuantityInfo.QuantityType == QuantityType.FlickerPST && x.QuantityInfo.PhaseType == phasetype).
                SelectMany(x => x.PQMeasurements).Where(x => x.IntervalType == IntervalType.Avg200Ms);
        }


    }

    public class Page7Model
    {
        public int SessionNumber { get; set; }
        public float UnitCompensation { get; set; }
        public string Measured { get; set; }
        /// <summary>
        /// True only when the interval sequence exists and is empty; a null sequence counts as not
        /// passed.
        /// </summary>
        public bool Status => FaultyIntervals !=null ? !FaultyIntervals.Any() : false;
        public float CompUsd { get; set; }

        /// <summary>
        /// Amounts use two decimals in the current culture, followed by resource unit labels.
        /// </summary>
        public string CompUsdString => $"{CompUsd.ToString("n2", CultureInfo.CurrentCulture)} {OSResource.US_dollar}";
        public string UnitCompensationString => $"{UnitCompensation.ToString("n2", CultureInfo.CurrentCulture)} {OSResource.US_dollar} / {OSResource.kWh}";
        public IEnumerable<Page7FaultyIntervalsModel> FaultyIntervals { get; set; }
        public IEnumerable<ChartDataRow> FlickerPhase1 { get; set; }
        public IEnumerable<ChartDataRow> FlickerPhase2 { get; set; }
        public IEnumerable<ChartDataRow> FlickerPhase3 { get; set; }
    }
}
