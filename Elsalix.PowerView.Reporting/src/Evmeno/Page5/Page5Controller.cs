/*
 * Builds a report page model and its report variables from the VSF criteria results. GetModel
 * computes the fault count first, derives Bm from it, then takes the peak frequency deviation and
 * multiplies both by the unit compensation rate. Most helpers go through GetPQResults, which picks
 * the VSF results with the lowest interval percentage. As a side effect, GetPQResults stores that
 * group's first result in the static VsfPqResult, which all instances share. GetVariables then
 * maps a finished model onto named report variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Common.Rows;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.MeasurementCalculators;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Stimulsoft.Report.Dictionary;


namespace Elsalix.PowerView.Reporting.Evmeno.Page5
{
    public class Page5Controller : IGetPageModel<Page5Model>
    {
        #region -- Construtors --------------------------------------------------------

        /// <summary>
        /// The wiring passed here only decides which channel GetPMax reads; GetChartData uses the
        /// record's own wiring instead.
        /// </summary>
        public Page5Controller(PhaseWiring phase)
        {
            this._phase = phase;
        }

        #endregion


        #region -- IGetPageModel methods ----------------------------------------------

        public Page5Model GetModel(ICriteriaResults evmenoCriteriaResults, ReportCriteria myReportCriteria)
        {
            // Order matters: Bm needs the fault count, and CompUsd needs both Bm and PMax, so
            // these are computed before the initializer.
            var numberOfFaults = GetNumberOfFaults(evmenoCriteriaResults);
            var bm = GetBm(numberOfFaults);
            var pMax = GetPMax(evmenoCriteriaResults);
            Page5Model model = new Page5Model()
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
                CompUsd = GetCompUsd(myReportCriteria, bm, pMax),
            };

            return model;
        }

        /// <summary>
        /// Thins the 10-second VSF series to one point per five minutes, maps each point to a slot
        /// on the record's time axis, then thins further for the chart. The result is lazy and
        /// reads results.Record only when enumerated.
        /// </summary>
        private IEnumerable<ChartDataRow> GetChartData(ICriteriaResults results)
        {
            var freqs = results.Record.PQRecord.PQVoltageQualityData.Frequency10sIntervals;
            var phaseWiring = results.Record.GetPhaseWiring();
            var myVsfGenerator = new VsfGenerator(phaseWiring);
            var vsfResult = myVsfGenerator.Get(freqs);

            var intervalDuration =  (int)results.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration;
            // 60 / 10 = 6 ten-second steps per minute, so tenSecondsIn5Minutes is 30 and only
            // indices 0, 30, 60… are kept.
            var tenSecondsIn1Minute = (int)TimeSpan.FromMinutes(1).TotalSeconds / 10;
            var tenSecondsIn5Minutes = tenSecondsIn1Minute * 5;
            // index * 10 is the elapsed seconds, and integer division by intervalDuration gives
            // the time-axis slot. For example, index 60 with a duration of 600 maps to slot 1.
            // Points whose slot lies past the end of ActualDateTime are dropped so the later
            // lookup stays in range. A zero duration throws DivideByZeroException.
            var data = vsfResult.PQMeasurements[1].AsArray.Select(( x,i) => new {value=x, index=i }).Where(x => x.index % tenSecondsIn5Minutes == 0).Select(x => new
                {
                value = x.value, oIndex = x.index * 10 / intervalDuration
            }).Where(x => x.oIndex < results.Record.PQTimeAxis.ActualDateTime.Length).ToList();

            // Keeps every skip-th point. 2500 points give skip 2 and 1250 rows, and fewer than
            // 1200 points give skip 0, which is raised to 1 so the modulo never divides by zero.
            var skip = data.Count / 1200;
            if (skip == 0) skip = 1;

            return data.Where((x, i) => i % skip == 0).Select((x,i) => new ChartDataRow
            {
                Value = x.value,
                Time = results.Record.PQTimeAxis.ActualDateTime[x.oIndex],

            });

        }

        /// <summary>
        /// A Bm of 0 (at most one fault) makes the compensation 0. For example, rate 0.5 with Bm 2
        /// and PMax 3 gives 3.
        /// </summary>
        private float GetCompUsd(ReportCriteria myReportCriteria, float bm, float pMax)
        {
            var v = myReportCriteria.UnitCompensationF1Min * bm * pMax;
            return v;
        }

        /// <summary>
        /// Maps the fault count to a multiplier: 0 or 1 gives 0, 2 or 3 gives 1, and above 3 gives
        /// 2 plus the excess. So 4 gives 3 and 6 gives 5.
        /// </summary>
        private float GetBm(int numberOfFaults)
        {
            if (1 < numberOfFaults && numberOfFaults <= 3) return 1f;
            if (numberOfFaults > 3)
            {
                return 2 + (numberOfFaults-3);
            }
            else 
                return 0f;


        }

        /// <summary>
        /// Reads the neutral-phase frequency deviation channel by default, or line phase 1 for
        /// one-wire wiring. It takes the maximum of its RmsAvg measurement and turns a NaN maximum
        /// into 0. First() throws InvalidOperationException when no matching channel or measurement
        /// exists.
        /// </summary>
        private float GetPMax(ICriteriaResults evmenoCriteriaResults)
        {
            Predicate<PQChannel> phaseConditionDelegate = channel => channel.QuantityInfo.PhaseType == PhaseType.Neutral;
            if (_phase == PhaseWiring.OneWire)
                phaseConditionDelegate = channel => channel.QuantityInfo.PhaseType == PhaseType.Line && channel.QuantityInfo.PhaseNumber == 1;
            var v = EnumerableHelper.Max(evmenoCriteriaResults.Record.PQRecord.GetChannels(x =>
                    x.QuantityInfo.QuantityType == QuantityType.Frequency_deviation
                    && phaseConditionDelegate(x))
                .First().GetMeasurements(x => x.IntervalType == IntervalType.RmsAvg).First().AsArray);

            if (float.IsNaN(v))
                return 0f;

            return v;
        }

        /// <summary>
        /// Counts the deltas of only the first result in the selected group that has any. Deltas of
        /// later results are not added, and 0 is returned when none has any.
        /// </summary>
        private int GetNumberOfFaults(ICriteriaResults evmenoCriteriaResults)
        {
            var pqResult = GetPQResults(evmenoCriteriaResults).FirstOrDefault(x =>
                x.AllOutOfLimitDeltas != null && x.AllOutOfLimitDeltas.Any());
            if (pqResult == null)
                return 0;
            return pqResult.AllOutOfLimitDeltas.Length;
        }

        /// <summary>
        /// The compensation values are passed as their formatted strings, and Passedf1 receives the
        /// derived Status.
        /// </summary>
        public IEnumerable<StiVariable> GetVariables(Page5Model model, ReportCriteria myReportCriteria)
        {
            var variables = new List<StiVariable>()
            {
                new StiVariable("Page2", "SessionNumber_F1", model.SessionNumber),
                new StiVariable("Page2", "Unit_CompensationF1", model.UnitCompensationString),
                new StiVariable("Page2", "MaxNegPosDifferenceF1", model.MaxNegPosDifference),
                new StiVariable("Page2", "Measured1",  model.Measured),
                new StiVariable("Page2", "PercentOfIntervalF1", model.PercentOfInterval),
                new StiVariable("Page2", "NumberOfFaultsF1",  model.NumberOfFaults),
                new StiVariable("Page2", "PMax1",  model.PMax),
                new StiVariable("Page2", "Passedf1", model.Status),
                new StiVariable("Page2", "Bm1", model.Bm),
                new StiVariable("Page2", "CompUsd1", model.CompUsdString),
            };
            return variables;
        }

        private string GetPercentOfInterval(ICriteriaResults results)
        {
            // Every result in the selected group shares this percentage, because it is the
            // grouping key.
            var percentage = GetPQResults(results).Select(x => x.PQCriteria.PercentOfIntervalsToConsider).First();

            return string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "{0:0.00} % {1}",percentage,OSResource.Of_interval);
        }

        private string GetMeasured(ICriteriaResults results)

        {

            var vsfPqResult = GetPQResults(results).First();
            // Keeps whichever error has the larger magnitude, with its sign; ties favour the
            // positive one. For example, +0.2 and -0.3 against a reference of 50 give -0.3 * 100 /
            // 50 = "-0.60 %".
            double maxError = vsfPqResult.MaxPositiveError >= Math.Abs(vsfPqResult.MaxNegativeError) ? vsfPqResult.MaxPositiveError : vsfPqResult.MaxNegativeError;
            var refVal = vsfPqResult.PQCriteria.ReferenceValue;
            var percentValue = maxError * 100f / refVal;
            return string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "{0:0.00} %", percentValue);
        }

        /// <summary>
        /// Throws InvalidOperationException when there are no VSF results. Each call re-runs the
        /// query and overwrites VsfPqResult.
        /// </summary>
        public static IEnumerable<PQCriteriaResult> GetPQResults(ICriteriaResults results)
        {
            var g = results.SpecialResults.Results.Where(x => x.QuantityInfo.QuantityType == QuantityType.PowerSupplyVoltageVariationVSF).GroupBy(x => x.PQCriteria.PercentOfIntervalsToConsider).OrderBy(x=>x.Key).First();
            VsfPqResult = g.First();
            return g;
        }

        private string GetMaxNegPosDifference(ICriteriaResults results)
        {
            var q = GetPQResults(results).Select(x => x.PQCriteria).First();

            var maxNegPosDifference = string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "{0:0.00} % {2} ÷ {1:0.00} % {2}",
                q.MinThreshold,
                q.MaxThreshold, OSResource.fnom);
                // When both threshold magnitudes agree within 0.001, the range collapses to one
                // symmetric value, so -1 and 1 give "± 1.00 % …" instead of "-1.00 % … ÷ 1.00 %
                // …".
                if (Math.Abs(Math.Abs(q.MinThreshold) - Math.Abs(q.MaxThreshold)) < 0.001)
                    maxNegPosDifference = string.Format(System.Globalization.NumberFormatInfo.InvariantInfo, "± {0:0.00} % {1}", Math.Abs(q.MinThreshold) , OSResource.fnom);
                    
            return maxNegPosDifference;
        }

        #endregion

        #region -- Main data members --------------------------------------------------
        private readonly PhaseWiring _phase;

        /// <summary>
        /// Static, so it is shared by every controller and updated by each GetPQResults call.
        /// </summary>
        public static PQCriteriaResult VsfPqResult;
        #endregion

    }
}
