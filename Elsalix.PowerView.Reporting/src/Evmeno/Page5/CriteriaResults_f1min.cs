/*
 * Builds the model and the Stimulsoft report variables for a page about frequency criteria
 * results. Page3Controller.GetModel uses GetPQResults to read the frequency results, keeping only
 * the group with the lowest PercentOfIntervalsToConsider. From that group it derives the fault
 * count, the Bm factor, PMax, CompUsd and the threshold and error strings, and it thins the 10 s
 * frequency data into a chart series. GetVariables then maps the finished model to "Page2"
 * variables. Each GetPQResults call also overwrites the static VsfPqResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Stimulsoft.Report.Dictionary;
using System.Globalization;
using Elsalix.PowerView.Reporting.Evmeno.MeasurementCalculators;
using Elsalix.PowerView.Reporting.Evmeno.Page4;

namespace Elsalix.PowerView.Reporting.Evmeno.Page5
{
    public class Page3Model
    {
        public Int32 SessionNumber { get; set; }

        public float UnitCompensation { get; set; }

        public String Measured { get; set; }

        public string PercentOfInterval { get; set; }

        public Int32 NumberOfFaults { get; set; }

        /// <summary>
        /// True only when no fault was counted, including the case where no result has out-of-limit
        /// deltas.
        /// </summary>
        public Boolean Status
        {
            get { return NumberOfFaults == 0; }
        }

        public float PMax { get; set; }

        /// <summary>
        /// Uses the current culture, unlike the invariant strings built by the controller, so
        /// 1234.5 reads "1,234.50" under en-US.
        /// </summary>
        public String UnitCompensationString
        {
            get
            {
                return UnitCompensation.ToString("n2",CultureInfo.CurrentCulture) + " " + OSResource.US_dollar + " / " + OSResource.kWh;
            }
        }

        public float CompUsd { get; set; }

        public string CompUsdString
        {
            get
            {
                return CompUsd.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar;
            }
        }

        public float Bm { get; set; }


        public String MaxNegPosDifference { get; set; }

        public IEnumerable<ChartDataRow> Frequency1 { get; set; }
    }

    public class Page3Controller : IGetPageModel<Page3Model>
    {
        private readonly PhaseWiring _phase;

        /// <summary>
        /// Static, so all instances share it; it stays null until GetPQResults first runs.
        /// </summary>
        public static PQCriteriaResult VsfPqResult;

        public Page3Controller(PhaseWiring phase)
        {
            _phase = phase;
        }

        /// <summary>
        /// The fault count comes first because Bm depends on it, and CompUsd needs both Bm and
        /// PMax. Several helpers regroup the results through GetPQResults again.
        /// </summary>
        public Page3Model GetModel(ICriteriaResults evmenoCriteriaResults, ReportCriteria myReportCriteria)
        {
            var numberOfFaults = GetNumberOfFaults(evmenoCriteriaResults);

            var bm = GetBm(numberOfFaults);

            var pMax = GetPMax(evmenoCriteriaResults);

            return new Page3Model
            {
                SessionNumber = myReportCriteria.SessionNumberF1Min,
                UnitCompensation = myReportCriteria.UnitCompensationF1Min,

                MaxNegPosDifference = GetMaxNegPosDifference(evmenoCriteriaResults),
                Measured = GetMeasured(evmenoCriteriaResults),
                PercentOfInterval = GetPercentOfInterval(evmenoCriteriaResults),
                Frequency1 = GetChartData(evmenoCriteriaResults),

                NumberOfFaults = numberOfFaults,

                PMax = pMax,

                Bm = bm,

                CompUsd = GetCompUsd(myReportCriteria, bm, pMax)
            };
        }

        private IEnumerable<ChartDataRow> GetChartData(ICriteriaResults results)
        {
            // Maps a 10 s sample index onto the interval time axis; it must be nonzero or the
            // integer division below throws.
            var intervalDuration = (int)results.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;

            //Get all the 10s values from the QF_Avg channel
            var slice = (int)TimeSpan.FromMinutes(1).TotalSeconds / 10 * 5;

            // slice is 60 / 10 * 5 = 30, so every 30th 10 s sample is kept, one per 300 s. The
            // values come from measurement index 1 of the VsfGenerator output for the record's
            // wiring.
            var measurements =
                new VsfGenerator(results.Record.GetPhaseWiring()).Get(results.Record.PQRecord.PQVoltageQualityData.Frequency10sIntervals);
            // With an interval duration of 60, sample 30 gives oIndex 300 / 60 = 5. ToList lets
            // the filtered list be counted and indexed once.
            var values =
                //Enumerate the full list with an index
                measurements.PQMeasurements[1].AsArray.Select((x, i) => new { index = i, value = x })
                    //Only get one sample from every 5 minutes
                    .Where(x => x.index % slice == 0)
                    //Get the correct value based on the index
                    .Select(x => new { value = x.value, oIndex = (x.index * 10) / intervalDuration })
                    //Remove any index's that are outside of the range of the channel
                    //This can happen due to the VSF channel being based on a 10s interval so it has extra padding
                    //This padding is removed based on the length of the Interval Time Axis
                    .Where(x => x.oIndex < results.Record.PQTimeAxis.ActualDateTime.Length).ToList();

            // Integer division: fewer than 2400 values keep every value, because a skip of 0 is
            // raised to 1 to avoid modulo by zero. 3000 values give skip 2 and 1500 points. The
            // returned query is deferred, so the time lookup runs on enumeration.
            var skip = values.Count() / 1200;
            if (skip == 0)
                skip = 1;

            //Select 1200 values from the list of values to display
            return values
                .Where((x, i) => i % skip == 0)
                .Select(x => new ChartDataRow { Value = x.value, Time = results.Record.PQTimeAxis.ActualDateTime[x.oIndex] });
        }

        /// <summary>
        /// Equals 0 whenever Bm is 0, that is, for at most one fault.
        /// </summary>
        private float GetCompUsd(ReportCriteria myReportCriteria, float bm, float pMax)
        {
            return myReportCriteria.UnitCompensationF1Min * bm * pMax;
        }

        /// <summary>
        /// Zero or one fault gives 0, and two or three give 1. From four on, each extra fault adds
        /// one, so 4 gives 3 and 5 gives 4.
        /// </summary>
        private float GetBm(int numberOfFaults)
        {
            if (1 < numberOfFaults && numberOfFaults <= 3) return 1;
            if (numberOfFaults > 3) return (2 + (numberOfFaults - 3));
            return 0;
        }

        /// <summary>
        /// Reads the first 10 s measurement of the QSum Phase channel; for two-wire wiring it reads
        /// the L13 channel with phase number 1 instead. First throws if no such channel or
        /// measurement exists, and a NaN maximum becomes 0.
        /// </summary>
        private float GetPMax(ICriteriaResults evmenoCriteriaResults)
        {
            Predicate<PQChannel> loadSelector = channel => channel.QuantityInfo.PhaseType == PhaseType.Phase;
            if (_phase == PhaseWiring.TwoWire)
                loadSelector = channel => channel.QuantityInfo.PhaseType == PhaseType.L13 && channel.QuantityInfo.PhaseNumber == 1;

            var max = EnumerableHelper.Max(evmenoCriteriaResults.Record.PQRecord
                                     .GetChannels(
                                         x =>x.QuantityInfo.QuantityType == QuantityType.QSum && loadSelector(x))
                                     .First().GetMeasurements(x => x.IntervalType == IntervalType.Interval10Sec).First().
                                     AsArray);
            return !float.IsNaN(max) ? max : 0;
        }

        /// <summary>
        /// Only the first result that has any deltas is counted, so deltas from the other results
        /// in the group are not added.
        /// </summary>
        private int GetNumberOfFaults(ICriteriaResults evmenoCriteriaResults)
        {
            var results = GetPQResults(evmenoCriteriaResults);

            var pqCriteriaResult =
                results
                    .FirstOrDefault(x => x.AllOutOfLimitDeltas != null && x.AllOutOfLimitDeltas.Any());

            return pqCriteriaResult == null ? 0 : pqCriteriaResult.AllOutOfLimitDeltas.Length;
        }

        /// <summary>
        /// Both compensation values are passed as formatted strings, and the rest are passed as raw
        /// values.
        /// </summary>
        public IEnumerable<StiVariable> GetVariables(Page3Model model, ReportCriteria myReportCriteria)
        {
            return new List<StiVariable>
                   {
                       new StiVariable("Page2", "SessionNumber_F1", model.SessionNumber),
                       new StiVariable("Page2", "Unit_CompensationF1", model.UnitCompensationString),
                       new StiVariable("Page2", "MaxNegPosDifferenceF1", model.MaxNegPosDifference),
                       new StiVariable("Page2", "Measured1", model.Measured),
                       new StiVariable("Page2", "PercentOfIntervalF1", model.PercentOfInterval),
                       new StiVariable("Page2", "NumberOfFaultsF1", model.NumberOfFaults),
                       new StiVariable("Page2", "PMax1", model.PMax),
                       new StiVariable("Page2", "Passedf1",model.Status),
                       new StiVariable("Page2", "Bm1", model.Bm),
                       new StiVariable("Page2", "CompUsd1", model.CompUsdString),
                   };
        }

        private string GetPercentOfInterval(ICriteriaResults results)
        {
            var percentOfInterval = GetPQResults(results)
                .Select(x => x.PQCriteria.PercentOfIntervalsToConsider).First();

            // Two decimals in the invariant culture, so 99.5 becomes "99.50 %" followed by the
            // Of_interval text.
            return String.Format(NumberFormatInfo.InvariantInfo, "{0:0.00} % {1}", percentOfInterval, OSResource.Of_interval);
        }

        private string GetMeasured(ICriteriaResults results)
        {
            var pqCriteriaResult = GetPQResults(results).First();

            var negativeError = pqCriteriaResult.MaxNegativeError;
            var positiveError = pqCriteriaResult.MaxPositiveError;

            // The larger magnitude wins, and a tie favours the positive error: +0.03 and -0.05
            // give -0.05.
            var error = positiveError >= Math.Abs(negativeError) ? positiveError : negativeError;

            var referenceValue = pqCriteriaResult.PQCriteria.ReferenceValue;

            // The sign is kept: -0.05 against a reference of 50 gives -0.1, shown as "-0.10 %".
            var errorPercentage = (error * 100) / referenceValue;

            return String.Format(NumberFormatInfo.InvariantInfo, "{0:0.00} %", errorPercentage);
        }

        /// <summary>
        /// Takes the frequency results and groups them by PercentOfIntervalsToConsider, then
        /// returns the group with the lowest key. First throws when there is no frequency result.
        /// </summary>
        public static IEnumerable<PQCriteriaResult> GetPQResults(ICriteriaResults results)
        {
            var list =
                results.SpecialResults.Results.Where(x => x.QuantityInfo.QuantityType == QuantityType.Frequency)
                    .GroupBy(x => x.PQCriteria.PercentOfIntervalsToConsider)
                    .OrderBy(x => x.Key)
                    .First();

            VsfPqResult = list.First();

            return list;
        }

        private string GetMaxNegPosDifference(ICriteriaResults results)
        {
            var criteria = GetPQResults(results).Select(x => x.PQCriteria).First();

            var valueString = String.Format(NumberFormatInfo.InvariantInfo, "{0:0.00} % {2} ÷ {1:0.00} % {2}",
    criteria.MinThreshold, criteria.MaxThreshold, OSResource.fnom);

            // Thresholds of equal magnitude, within 0.001, collapse into one value: -1 and 1 give
            // "± 1.00 %" plus fnom, while -1 and 2 stay a range joined by ÷.
            if (Math.Abs(Math.Abs(criteria.MinThreshold) - Math.Abs(criteria.MaxThreshold)) < 0.001)
                valueString = String.Format(NumberFormatInfo.InvariantInfo, "± {0:0.00} % {1}", Math.Abs(criteria.MinThreshold), OSResource.fnom);
            return valueString;
        }
    }
}
