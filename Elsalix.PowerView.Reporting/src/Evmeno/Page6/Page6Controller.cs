/*
 * Builds the daily frequency-deviation page. Zero-crossing counts are grouped per calendar day,
 * and each day's total is compared with the nominal cycles for 24 hours. Days whose deviation
 * exceeds a limit set by the operating condition become faulty rows, each with a factor B and a
 * summed demand. GetModel packs those rows and the compensation total into a Page6Model, and
 * GetVariables turns that model into report variables. GetChartData reuses the same daily grouping
 * for chart points.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.Page3;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Common.Rows;
using Stimulsoft.Report.Dictionary;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Reporting.Evmeno.Resources;

namespace Elsalix.PowerView.Reporting.Evmeno.Page6
{
    public class Page6Controller : IGetPageModel<Page6Model>
    {
        /// <summary>
        /// Only passed on to Page3Controller.GetEp, which supplies the demand values and their
        /// unit.
        /// </summary>
        private readonly PhaseWiring _phaseWiring;

        public Page6Controller(PhaseWiring phaseWiring)
        {
            _phaseWiring = phaseWiring;
        }

        /// <summary>
        /// The faulty-row sequence is deferred. Each enumeration (in GetCompUsd, in GetVariables
        /// and in the report) reruns the grouping and builds new rows, numbered 1, 2, 3 in output
        /// order.
        /// </summary>
        public Page6Model GetModel(ICriteriaResults evmenoCriteriaResults, ReportCriteria myReportCriteria)
        {
            var faultyIntervals = GetFaultyIntervals(evmenoCriteriaResults, myReportCriteria)
                .Select((x, i) =>
                {
                    x.d = i + 1;
                    return x;
                });
            var page6Model = new Page6Model
            {
                SessionNumber = myReportCriteria.SessionNumberFDaily, 
                UnitCompensation = myReportCriteria.UnitCompensationFDaily, 
                MaxNegPosDifference = GetMaxNegPosDifferenceString(myReportCriteria),
                FaultyIntervals = faultyIntervals,
                CompUsd = GetCompUsd(faultyIntervals, myReportCriteria)
            };

            return page6Model;
        }

        /// <summary>
        /// Adds B × the day's demand × the unit compensation over the faulty days. For example, B
        /// 1, demand 2,000 and unit 0.05 add 100.
        /// </summary>
        private float GetCompUsd(IEnumerable<Page6FaultyIntervalsModel> page4FaultyIntervalModels, ReportCriteria criteria)
        {
            return page4FaultyIntervalModels
                .Select(x => x.B * x.MaxDemand * criteria.UnitCompensationFDaily)
                .SumFinite();
        }

        private IEnumerable<Page6FaultyIntervalsModel> GetFaultyIntervals(ICriteriaResults evmenoCriteriaResults, ReportCriteria criteria)
        {
            var nominalNumberOfCycles = GetNominalNumberOfCycles(criteria);

            var crossingsGroupByDay = GetCrossingsGroupByDay(evmenoCriteriaResults)
                .Select(x =>
                {
                    var time = x.Key;
                    // The day's deviation from nominal: 4,320,700 crossings counted at 50 Hz give
                    // +700.
                    var cycles = x.Sum(y => y.Value) - nominalNumberOfCycles;
                    return (Time: time,  Cycles: cycles );
                });

            var epUnit = Page3Controller.GetEp(evmenoCriteriaResults, _phaseWiring).UnitInfo;

            var maxNegPosDiff = GetMaxNegPosDifference(criteria);

            // A day is faulty when the deviation, truncated to int, exceeds the limit in absolute
            // value. With a multiplier of 1 the limit is 600, so +700 and −650 qualify, but 600.9
            // truncates to 600 and does not.
            var faultyIntervals = crossingsGroupByDay
                .Where(x => Math.Abs((int) x.Cycles.Value) > maxNegPosDiff)
                .Select(x => new Page6FaultyIntervalsModel
                {
                    FaultyDay = x.Time,
                    Vdf = (int) x.Cycles.Value,
                    B = CalculateB(criteria, (int) x.Cycles.Value),
                    MaxDemand = GetMaxDemand(evmenoCriteriaResults, x.Time),
                    MaxDemandUnit = Localization.GetUnit(epUnit)
                });

            return faultyIntervals;
        }

        /// <summary>
        /// Signed maximum of the daily deviations, so −500 ranks below +100. Returns NaN when there
        /// is no complete day.
        /// </summary>
        private double MaxPerDayCycles(ICriteriaResults evmenoCriteriaResults, ReportCriteria criteria)
        {
            var nominalNumberOfCycles = GetNominalNumberOfCycles(criteria);
            var crossingsGroupByDay = GetCrossingsGroupByDay(evmenoCriteriaResults)
                .Select(x =>
                {
                    var time = x.Key;
                    var cycles = x.Sum(y => y.Value) - nominalNumberOfCycles;
                    return (Time: time, Cycles: cycles);
                });

            if (!crossingsGroupByDay.Any())
                return double.NaN;

            return crossingsGroupByDay.Max(x => x.Cycles.Value);
        }

        /// <summary>
        /// Sums the GetEp values at every axis index whose unshifted timestamp falls on the same
        /// calendar day as time.
        /// </summary>
        public float GetMaxDemand(ICriteriaResults results, DateTime time)
        {
            var ep = Page3Controller.GetEp(results, _phaseWiring);
            return results.Record.PQTimeAxis.ActualDateTime
                .Select((x, i) => new {Date = x, Index = i})
                .Where(x => x.Date.Year == time.Year && 
                            x.Date.Month == time.Month && 
                            x.Date.Day == time.Day)
                .Select(x => x.Index)
                .ToArray()
                .Select(x => ep[x])
                .SumFinite();
        }

        /// <summary>
        /// Both thresholds scale with the multiplier. At 1, the limit is 600 and fullCycle is 900,
        /// so |vdf| 700 gives 1 and |vdf| 1,100 gives 3 + 200/100 = 5. A |vdf| at or below the
        /// limit throws, but GetFaultyIntervals passes only days beyond it.
        /// </summary>
        private float CalculateB(ReportCriteria criteria, int vdf)
        {
            var maxNegPosDifference = GetMaxNegPosDifference(criteria);
            float fullCycle = 900 * GetMultiplicationFactor(criteria);

            // A deviation exactly equal to fullCycle falls into the first branch.
            if (maxNegPosDifference < Math.Abs(vdf) && Math.Abs(vdf) <= fullCycle)
            {
                return 1;
            }

            if (fullCycle < Math.Abs(vdf))
            {
                return 3 + (Math.Abs(vdf) - fullCycle) / 100;
            }

            throw new ArgumentException("vdf out of bounds when calculating b");
        }

        public IEnumerable<StiVariable> GetVariables(Page6Model model, ReportCriteria myReportCriteria,
            ICriteriaResults results)
        {
            var operatingCondition =
                new EnumTypeConverter(
                    typeof(Elsalix.PowerView.Reporting.Evmeno.Page3.OperatingConditionFDaily)).GetDisplayName(myReportCriteria.OperatingConditionFDaily);

            // Signed maximum among faulty days: with −900 and +700 it shows 700. Without faulty
            // days it falls back to MaxPerDayCycles, which is NaN when no complete day exists.
            float maxVdf = model.FaultyIntervals.Any() ? model.FaultyIntervals.Max(x => x.Vdf) : 0;

            if (!model.FaultyIntervals.Any())
                maxVdf = (float)MaxPerDayCycles(results, myReportCriteria);

            // With NaN, the count and the maximum both read as not available and pass is forced
            // true. Otherwise the count is the number of faulty days and pass is model.Status.
            var faultyDaysCount = double.IsNaN(maxVdf)
                                      ? Localization.GetString("NotAvailable")
                                      : model.FaultyIntervals.Any()
                                          ? (object) model.FaultyIntervals.Count()
                                          : 0;
            var pass = double.IsNaN(maxVdf) ? (object) true : model.Status;

            // All variables go into the "Page4" category. The maximum Vdf uses the invariant
            // culture, and the money strings use the current culture.
            var stiVariables = new List<StiVariable>
            {
                new StiVariable("Page4", "SessionNumber_FDaily", model.SessionNumber),
                new StiVariable("Page4", "Unit_CompensationFDaily", model.UnitCompensationString),
                new StiVariable("Page4", "MaxNegPosDifferenceD1", model.MaxNegPosDifference),
                new StiVariable("Page4", "NumberOfFaultyDays", faultyDaysCount),

                new StiVariable("Page4", "MaxMeasuredVdf",
                                double.IsNaN(maxVdf)
                                    ? Localization.GetString("NotAvailable")
                                    : maxVdf.ToString(CultureInfo.InvariantCulture)),
                new StiVariable("Page4", "PassedfD", pass),
                new StiVariable("Page4", "CompUsdFD", model.CompUsdString),
                new StiVariable("Page4", "OperatingConditionVDF", operatingCondition)
            };

            return stiVariables;
        }

        private string GetMaxNegPosDifferenceString(ReportCriteria criteria)
        {
            // Gives, for example, "± 600" followed by the localized cycles word.
            return $"± {GetMaxNegPosDifference(criteria)} {OSResource.cycles}";
        }

        private int GetMaxNegPosDifference(ReportCriteria criteria)
        {
            // 600 cycles times the multiplier, truncated: 600, 900 or 1200.
            return (int)(600 * GetMultiplicationFactor(criteria));
        }

        /// <summary>
        /// Shared by the limit and by fullCycle in CalculateB. Any other condition uses 1.
        /// </summary>
        private float GetMultiplicationFactor(ReportCriteria report)
        {
            switch (report.OperatingConditionFDaily)
            {
                case OperatingConditionFDaily.SisSistemaInterconectadoDelSur:
                    return 1.5f;
                case OperatingConditionFDaily.SistemasAisladosMayores:
                    return 2;
                default:
                    return 1;
            }
        }

        private double GetNominalNumberOfCycles(ReportCriteria reportCriteria)
        {
            // 50 Hz gives 50 × 86,400 = 4,320,000.
            return reportCriteria.NominalFrequency * TimeSpan.FromHours(24).TotalSeconds;
        }

        private IEnumerable<IGrouping<DateTime, ChartDataRow>> GetCrossingsGroupByDay(ICriteriaResults results)
        {
            // Value i is paired with axis entry i, so the channel must not be longer than the
            // axis. A missing channel yields no days.
            var zeroCrossing = GetZeroCrossingData(results);

            var axis = results.Record.PQTimeAxis.ActualDateTime;

            var modifiedAxis = new DateTime[axis.Length];
            for (var i = 0; i < axis.Length; i++)
            {
                var date = axis[i];
                // Moves each timestamp back by the interval duration in seconds, so an interval
                // counts toward the day it began. With 600 s, 00:00 on the 2nd becomes 23:50 on
                // the 1st.
                date = date.AddSeconds(-results.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
                modifiedAxis[i] = date;
            }

            var zeroCrossingGroupByDay = zeroCrossing
                .Select((x, i) => new ChartDataRow { Time = modifiedAxis[i], Value = x })
                .GroupBy(x => new DateTime(x.Time.Year, x.Time.Month, x.Time.Day));

            var count = zeroCrossingGroupByDay.Count();

            // Drops the first and last groups, which on a chronological axis are the partial edge
            // days. With two or fewer days, Take gets 0 or a negative count and the result is
            // empty.
            var filteredZeroCrossingGroupByDay = zeroCrossingGroupByDay
                .Skip(1)
                .Take(count - 2);

            return filteredZeroCrossingGroupByDay;
        }

        public static IEnumerable<float> GetZeroCrossingData(ICriteriaResults results)
        {
            // Only the first zero-crossing channel is used, and only its first measurement array.
            PQChannel zeroCrossings = results.Record.PQRecord.FindChannel(x => x.QuantityInfo.QuantityType == QuantityType.ZeroCrossing);

            if (zeroCrossings == null)
            {
                return Enumerable.Empty<float>();
            }

            return zeroCrossings.PQMeasurements[0].AsArray;
        }

        public IEnumerable<ChartDataRow> GetChartData(ICriteriaResults results, ReportCriteria criteria)
        {
            var nominalNumberOfCycles = GetNominalNumberOfCycles(criteria);

            var final = GetCrossingsGroupByDay(results)
                .Select(x =>
                {
                    var time = x.Key;
                    var cycles = x.Sum(y => y.Value) - nominalNumberOfCycles;
                    return (Time: time,  Cycles: cycles );
                }).ToList();

            // Keeps every skip-th daily point starting from the first, where skip = count / 1200
            // with a minimum of 1. 3,000 days give skip 2 and 1,500 points, and fewer than 2,400
            // days keep all.
            var skip = final.Count / 1200;
            if (skip == 0)
                skip = 1;

            return final
                .Where((x, i) => i % skip == 0)
                .Select((x, i) => new ChartDataRow { Value = (float)x.Cycles, Time = x.Time });
        }
    }
}
