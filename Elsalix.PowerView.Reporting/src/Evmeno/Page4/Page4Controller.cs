/*
 * Builds the data for a report page on 15-minute frequency compliance from PQ criteria results.
 * GetModel gathers the summary strings, a thinned chart series and the faulty 15-minute blocks,
 * and in automatic mode a compensation total. GetVariables then turns a finished model into report
 * variables. Several summaries read the same criteria group through GetPQResults, which is the
 * group with the smallest percent of intervals to consider. Faulty blocks are cut from the
 * 10-second out-of-limit deltas, weighted by the Ep series from Page3Controller and by a factor b
 * taken from each block's deviation, and their b and Eq values feed the compensation sum.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Common.Rows;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.MeasurementCalculators;
using Elsalix.PowerView.Reporting.Evmeno.Page3;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Elsalix.PowerView.V3.Common.Extensions;
using Stimulsoft.Report.Dictionary;

namespace Elsalix.PowerView.Reporting.Evmeno.Page4
{
    public class Page4Controller : IGetPageModel<Page4Model>
    {
        private readonly PhaseWiring _phaseWiring;

        public Page4Controller(PhaseWiring phaseWiring)
        {
            _phaseWiring = phaseWiring;
        }

        public Page4Model GetModel(ICriteriaResults evmenoCriteriaResults,
            ReportCriteria myReportCriteria)
        {
            var nominalFrequency = myReportCriteria.NominalFrequency;
            // Blocks are sorted by time and numbered from 1 in that order. ToList runs the
            // numbering once, so Q stays fixed however often the list is enumerated later.
            var page2FaultyIntervalModels = GetFaultyIntervals(evmenoCriteriaResults, nominalFrequency)
                .OrderBy(x => x.Time)
                .Select((x, i) =>
                {
                    x.Q = i + 1;
                    return x;
                })
                .ToList();

            var returnModel = new Page4Model
            {
                NominalFrequency = nominalFrequency,
                NominalFrequencyUnit = Localization.GetUnit(Unit.Hertz),
                SessionNumber = myReportCriteria.SessionNumberF15Min,
                UnitCompensation = myReportCriteria.UnitCompensationF15Min,
                FaultyIntervals = page2FaultyIntervalModels,
                Frequency15 = GetChartData(evmenoCriteriaResults),
                MaxNegPosDifference = GetMaxNegPosDifference(evmenoCriteriaResults),
                Measured = GetMeasured(evmenoCriteriaResults),
                PercentOfInterval = GetPercentOfInterval(evmenoCriteriaResults),
                Status = Passed(evmenoCriteriaResults),
            };

            // CompUsd is only filled in automatic mode. In any other mode it keeps its default of
            // 0, and CompUsdString shows that 0.
            if (myReportCriteria.EpF15Min == Page3.EpMode.Automatic)
            {
                returnModel.CompUsd = GetCompUsd(page2FaultyIntervalModels, myReportCriteria.UnitCompensationF15Min);
            }

            return returnModel;
        }
        /// <summary>
        /// Keeps the Frequency10sDetailed results, groups them by PercentOfIntervalsToConsider and
        /// returns the group with the lowest percent. First throws when no such result exists, so
        /// every caller needs at least one.
        /// </summary>
        private IEnumerable<PQCriteriaResult> GetPQResults(ICriteriaResults results)
        {
            return results.SpecialResults.Results
                .Where(x => x.QuantityInfo.QuantityType == QuantityType.Frequency10sDetailed)
                .GroupBy(x => x.PQCriteria.PercentOfIntervalsToConsider)
                .OrderBy(x => x.Key)
                .First();
        }

        private string GetMaxNegPosDifference(ICriteriaResults results)
        {
            var pqCriteria = GetPQResults(results).Select(x => x.PQCriteria).First();

            var percentForString = string.Format(NumberFormatInfo.InvariantInfo, "{0:0.00} % {2} ÷ {1:0.00} % {2}",
                pqCriteria.MinThreshold, pqCriteria.MaxThreshold, OSResource.fnom);

            // When both limits have the same size to within 0.001, the symmetric form is printed
            // instead. For example, -1 and 1 give "± 1.00 % fnom", while -1 and 2 keep "-1.00 %
            // fnom ÷ 2.00 % fnom".
            if (Math.Abs(Math.Abs(pqCriteria.MinThreshold) - Math.Abs(pqCriteria.MaxThreshold)) < 0.001)
            {
                percentForString = string.Format(NumberFormatInfo.InvariantInfo, "± {0:0.00} % {1}",
                    Math.Abs(pqCriteria.MinThreshold), OSResource.fnom);
            }

            return percentForString;
        }

        private IEnumerable<ChartDataRow> GetChartData(ICriteriaResults results)
        {
            // Only PQMeasurements[1] of the generated record is charted. Each value is paired with
            // its original index so that its timestamp can still be found after thinning.
            var measurements = new F15Over10SGenerator(results.Record.GetPhaseWiring())
                .Get(results.Record.PQRecord, true).PQMeasurements[1].AsArray;
            var list = measurements
                .Select((x, i) => new { index = i, value = x })
                .ToList();
            // Keeps every skip-th sample. For example, 2500 samples give skip 2 and 1250 rows.
            // With fewer than 1200 samples the integer division gives 0, which is raised to 1 so
            // that every sample is kept and the modulo never divides by zero.
            var skip = list.Count / 1200;

            if (skip == 0)
            {
                skip = 1;
            }

            // The query is returned unevaluated, so it runs again each time the chart enumerates
            // it.
            return list
                .Where((x, i) => i % skip == 0)
                .Select((x, i) => new ChartDataRow
                {
                    Value = x.value,
                    Time = results.Record.PQTimeAxis.ActualDateTime[x.index],
                });
        }

        /// <summary>
        /// Turns the percent into a count of samples over the time axis and rounds that count up to
        /// a multiple of 90. For example, 1000 samples at 95 % give 950, which rounds up to 990.
        /// The method then returns only the deltas whose OriginalIndex falls below that count. A
        /// count of 0 stays 0 and keeps no deltas.
        /// </summary>
        private static IEnumerable<DeltaInfo> CheckPercentage(ICriteriaResults results, PQCriteriaResult criteriaResult)
        {
            var totalIntervalDuration = results.Record.PQTimeAxis.ActualDateTime.Length;
            var percentOfIntervalsToConsider = criteriaResult.PQCriteria.PercentOfIntervalsToConsider;
            var numberOfIntervalsToConsider = (int)(totalIntervalDuration * percentOfIntervalsToConsider / 100d);
            while (numberOfIntervalsToConsider % 90 != 0)
            {
                numberOfIntervalsToConsider++;
            }

            return criteriaResult.AllOutOfLimitDeltas.Where(y => y.OriginalIndex < numberOfIntervalsToConsider).ToArray();
        }
        
        public IEnumerable<Page4FaultyIntervalsModel> GetFaultyIntervals(
            ICriteriaResults evmenoCriteriaResults, double nominalFrequency)
        {
            var returnList = new List<Page4FaultyIntervalsModel>();
            // Takes the first Frequency10sDetailed result that has any out-of-limit deltas. This
            // is not necessarily the group chosen by GetPQResults.
            var results = evmenoCriteriaResults.SpecialResults.Results
                .Where(x => x.QuantityInfo.QuantityType == QuantityType.Frequency10sDetailed)
                .FirstOrDefault(x => x.AllOutOfLimitDeltas != null && x.AllOutOfLimitDeltas.Any());

            var intervalDuration = evmenoCriteriaResults.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
            var Ep = Page3Controller.GetEp(evmenoCriteriaResults, _phaseWiring);
            if (results == null)
            {
                return Enumerable.Empty<Page4FaultyIntervalsModel>();
            }

            // The filtered deltas only decide whether any blocks are produced at all. The loop
            // below walks every delta of the result.
            var checkPercentageResult = CheckPercentage(evmenoCriteriaResults, results);
            if (checkPercentageResult.Any() == false)
            {
                return Enumerable.Empty<Page4FaultyIntervalsModel>();
            }

            // Slice is given 900 / 10 = 90, the number of 10-second samples in 15 minutes. Each
            // resulting group is handled as one faulty block.
            foreach (var faultyInterval in results.AllOutOfLimitDeltas.OrderBy(x => x.OriginalIndex).Slice((int)TimeSpan.FromMinutes(15).TotalSeconds / 10))
            {
                // Converts a 10-second sample index to an interval index by way of seconds. For
                // example, index 180 with an interval of 600 gives 1800 / 600 = 3. The block's
                // time is then read two entries further along the time axis.
                var officialIndex = faultyInterval.ElementAt(0).OriginalIndex * 10 / (int)intervalDuration;
                // Deviation in percent of nominal, taken from the block's first sample only (its
                // delta from nominal). Example: 60.5 Hz against 60 Hz gives 0.833 %.
                var fkDiff = faultyInterval.ElementAt(0).Value / nominalFrequency * 100;
                // Every sample in the block adds the Ep value of the interval that holds it.
                var eqSum = faultyInterval.Select(x => Ep[x.OriginalIndex * 10 / (int)intervalDuration]).SumFinite();
                var page2FaultyIntervalModel = new Page4FaultyIntervalsModel
                {
                    FkDiff = (float)fkDiff,
                    Time = evmenoCriteriaResults.Record.PQTimeAxis.ActualDateTime[officialIndex + 2],
                    b = GetB(fkDiff),
                    Eq = eqSum,
                    EqUnit = Localization.GetUnit(Ep.UnitInfo),
                };

                returnList.Add(page2FaultyIntervalModel);
            }

            return returnList;
        }

        /// <summary>
        /// Maps a deviation to the compensation factor. A size between 0.6 and 1 gives 1. Above 1,
        /// each 0.1 adds one to a base of 2, so 1.25 gives 2 + 2.5 = 4.5. A size of 0.6 or less, or
        /// exactly 1, throws.
        /// </summary>
        private float GetB(double fkDiff)
        {
            if (0.6 < Math.Abs(fkDiff) && Math.Abs(fkDiff) < 1)
            {
                return 1;
            }

            if (1 < Math.Abs(fkDiff))
            {
                return 2 + (float)(Math.Abs(fkDiff) - 1) / 0.1F;
            }

            throw new NotImplementedException("B parameter missing on page 2");
        }

        public IEnumerable<StiVariable> GetVariables(Page4Model model, ReportCriteria myReportCriteria)
        {
            // The criteria text is the display name of the chosen OperatingConditionF15Min value,
            // not its enum name.
            var textForOperatingConditionF15 = new EnumTypeConverter(typeof(Page3.OperatingConditionF15Min))
                .GetDisplayName(myReportCriteria.OperatingConditionF15Min);

            return new List<StiVariable>
            {
                new StiVariable("Page2", "Nominal_Frequency", model.NominalFrequencyString),
                new StiVariable("Page2", "SessionNumber_F15", model.SessionNumber),
                new StiVariable("Page2", "Unit_CompensationF15", model.UnitCompensationString),
                new StiVariable("Page2", "CriteriaF15", textForOperatingConditionF15),
                new StiVariable("Page2", "MaxNegPosDifferenceF15", model.MaxNegPosDifference),
                new StiVariable("Page2", "Measured15", model.Measured),
                new StiVariable("Page2", "PercentOfIntervalF15", model.PercentOfInterval),
                new StiVariable("Page2", "Passedf15", model.Status),
                new StiVariable("Page1", "Comp_Usd_Page2", model.CompUsdString),
            };
        }

        /// <summary>
        /// Sums unitCompensation × b × Eq over the blocks. For example, 0.5 × 4.5 × 10 gives 22.5
        /// for one block.
        /// </summary>
        private float GetCompUsd(IEnumerable<Page4FaultyIntervalsModel> page2FaultyIntervalModels,
            float unitCompensation)
        {
            return page2FaultyIntervalModels.Select(x => unitCompensation * x.b * x.Eq).SumFinite();
        }

        private bool Passed(ICriteriaResults results)
        {
            // True only if every result in the chosen group passed. GroupBy never yields an empty
            // group, so at least one result is checked.
            return !GetPQResults(results).Select(x => x.Passed).Contains(false);
        }

        private string GetPercentOfInterval(ICriteriaResults results)
        {
            var percentage = GetPQResults(results).Select(x => x.PQCriteria.PercentOfIntervalsToConsider).First();

            return string.Format(NumberFormatInfo.InvariantInfo, "{0:0.00} % {1}", percentage, OSResource.Of_interval);
        }
        private string GetMeasured(ICriteriaResults results)
        {
            // The first result supplies the reference, and the widest errors in the group give the
            // range. Both ends come out as a percent of that reference. For example, a reference
            // of 50 with a most negative error of -0.2 and a most positive error of 0.1 gives
            // "-0.40 % ÷ 0.20 %".
            var modelList = GetPQResults(results).ToList();
            var pk1 = modelList.ElementAt(0).PQCriteria.ReferenceValue;
            var pk2 = pk1 + modelList.Max(x => x.MaxPositiveError);
            var temp = pk1 + modelList.Min(x => x.MaxNegativeError);
            var p1 = temp * 100 / pk1;
            var p2 = pk2 * 100 / pk1;

            return string.Format(NumberFormatInfo.InvariantInfo, "{0:0.00} % ÷ {1:0.00} %", p1 - 100, p2 - 100);
        }
    }

    /// <summary>
    /// One row per faulty 15-minute block, as filled in by GetFaultyIntervals.
    /// </summary>
    public class Page4FaultyIntervalsModel
    {
        /// <summary>
        /// Position of the block in time order, starting at 1, set by GetModel.
        /// </summary>
        public int Q { get; set; }

        public DateTime Time { get; set; }

        //Desviación del intervalo (%)
        public float FkDiff { get; set; }

        //Parametro de compensación (adimensional)
        public float b { get; set; }

        //Energía fuera de límites (kWh)
        public float Eq { get; set; }
        
        public string EqUnit { get; set; }

        /// <summary>
        /// Formats with the current culture, because interpolation uses it.
        /// </summary>
        public string EqString => $"{Eq:0.00} {EqUnit}";
    }
    /// <summary>
    /// Page data returned by GetModel. Its string properties are ready for GetVariables.
    /// </summary>
    public class Page4Model
    {
        public double NominalFrequency { get; set; }

        public string NominalFrequencyUnit { get; set; }

        public int SessionNumber { get; set; }

        public float UnitCompensation { get; set; }

        // Medida f%(%)
        public string Measured { get; set; }

        // Porcentage del intervalo
        public string PercentOfInterval { get; set; }

        // true == conforme
        public bool Status { get; set; }

        /// <summary>
        /// Sum of unit compensation × b × Eq over the faulty blocks. It stays 0 unless the mode is
        /// automatic.
        /// </summary>
        public float CompUsd { get; set; }

        public string CompUsdString => $"{CompUsd.ToString("n2", CultureInfo.CurrentCulture)} {OSResource.US_dollar}";

        public string UnitCompensationString => $"{UnitCompensation.ToString("n2", CultureInfo.CurrentCulture)} {OSResource.US_dollar} / {OSResource.kWh}";

        public string NominalFrequencyString => $"{NominalFrequency.ToString("n2", CultureInfo.CurrentCulture)} {NominalFrequencyUnit}";

        /// <summary>
        /// Thinned chart series from GetChartData, evaluated again on each enumeration.
        /// </summary>
        public IEnumerable<ChartDataRow> Frequency15 { get; set; }

        public IEnumerable<Page4FaultyIntervalsModel> FaultyIntervals { get; set; }

        public string MaxNegPosDifference { get; set; }
    }
}
