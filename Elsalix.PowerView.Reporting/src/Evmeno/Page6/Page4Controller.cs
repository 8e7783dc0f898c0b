/*
 * Evaluates daily frequency deviation for a report page: it sums the zero-crossing counts of each
 * complete calendar day, subtracts the nominal cycles per day, and flags days whose deviation
 * exceeds a limit scaled by the operating condition. For each flagged day it computes a factor B
 * and the sum of that day's Ep values, and the compensation total multiplies these by the unit
 * compensation. GetModel builds the page model and GetVariables turns it into named report
 * variables. GetFaultyIntervals, MaxPerDayCycles and GetChartData all derive their daily
 * deviations from GetCrossingsGroupByDay.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Itenso.TimePeriod;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Reporting.Evmeno.Intro;
using Elsalix.PowerView.Reporting.Evmeno.Page3;
using Elsalix.PowerView.Reporting.Evmeno.Resources;
using Elsalix.PowerView.Reporting.Common.Interfaces;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Chart;

namespace Elsalix.PowerView.Reporting.Evmeno.Page6
{
    public class Page4Controller : IGetPageModel<Page4Model>
    {
        private readonly PhaseWiring _phaseWiring;

        public Page4Controller(PhaseWiring phaseWiring)
        {
            _phaseWiring = phaseWiring;
        }

        public Page4Model GetModel(ICriteriaResults evmenoCriteriaResults, ReportCriteria myReportCriteria)
        {
            // The query is deferred, so every enumeration (GetCompUsd here, then the report later)
            // rebuilds the models and renumbers d from 1.
            var faultyIntervals = GetFaultyIntervals(evmenoCriteriaResults, myReportCriteria).Select((x, i) =>
                                    {
                                        x.d = i + 1;
                                        return x;
                                    });

            return new Page4Model
                       {
                           SessionNumber = myReportCriteria.SessionNumberFDaily,
                           UnitCompensation = myReportCriteria.UnitCompensationFDaily,
                           MaxNegPosDifference = GetMaxNegPosDifferenceString(myReportCriteria),
                           FaultyIntervals = faultyIntervals,
                           CompUsd = GetCompUsd(faultyIntervals, myReportCriteria),
                       };
        }

        private float GetCompUsd(IEnumerable<Page4FaultyIntervalModel> page4FaultyIntervalModels, ReportCriteria criteria)
        {
            // Example: B = 4, MaxDemand = 250 and a unit compensation of 0.5 add 500 to the total;
            // no faulty days gives 0.
            return page4FaultyIntervalModels.Sum(x => x.B * x.MaxDemand * criteria.UnitCompensationFDaily);
        }

        private IEnumerable<Page4FaultyIntervalModel> GetFaultyIntervals(ICriteriaResults evmenoCriteriaResults, ReportCriteria criteria)
        {
            var nominalNumberOfCycles = GetNominalNumberOfCycles(criteria);

            // Nominal cycles per day come from GetNominalNumberOfCycles; at 50 Hz a day whose
            // crossings sum to 4,320,700 has a deviation of 700.
            var daysGroupedByCycle =
                from cycles in GetCrossingsGroupByDay(evmenoCriteriaResults)
                let sumOfCycles = cycles.Sum(x => x.Value)
                select new { Time = cycles.Key, Cycles = (double?)sumOfCycles - nominalNumberOfCycles };

            var EpUnit = Page1Controller.GetEp(evmenoCriteriaResults, _phaseWiring).UnitInfo;

            var maxNegPosDiff = GetMaxNegPosDifference(criteria);
            // The deviation is truncated to int before the check, and only days strictly beyond
            // the limit pass, so CalculateB never receives a value it rejects.
            var ret = from days in daysGroupedByCycle
                      where Math.Abs((int)days.Cycles.Value) > maxNegPosDiff
                      select new Page4FaultyIntervalModel
                     		{
                           FaultyDay = days.Time,
                           Vdf = (int)days.Cycles.Value,
                           B = CalculateB(criteria, (int)days.Cycles.Value),
                           MaxDemand = GetMaxDemand(evmenoCriteriaResults, days.Time),
                           MaxDemandUnit = Localization.GetUnit(EpUnit)
                       };

            return ret;
        }

        /// <summary>
        /// Returns the largest signed deviation over the complete days, not the largest magnitude,
        /// or NaN when there are no complete days.
        /// </summary>
        private double MaxPerDayCycles(ICriteriaResults evmenoCriteriaResults, ReportCriteria criteria)
        {
            var nominalNumberOfCycles = GetNominalNumberOfCycles(criteria);

            var daysGroupedByCycle =
                from cycles in GetCrossingsGroupByDay(evmenoCriteriaResults)
                let sumOfCycles = cycles.Sum(x => x.Value)
                select new { Time = cycles.Key, Cycles = (double?)sumOfCycles - nominalNumberOfCycles };

            if (!daysGroupedByCycle.Any())
                return double.NaN;
            return daysGroupedByCycle.Max(x => x.Cycles.Value);
        }

        /// <summary>
        /// Adds every Ep sample whose unshifted timestamp falls on the same calendar date as time;
        /// the interval shift used by GetCrossingsGroupByDay is not applied here.
        /// </summary>
        public float GetMaxDemand(ICriteriaResults results, DateTime time)
        {
            var Ep = Page1Controller.GetEp(results, _phaseWiring);

            return (from x in results.Record.PQTimeAxis.ActualDateTime.Select((x, i) => new { Date = x, Index = i })
                    where x.Date.Year == time.Year && x.Date.Month == time.Month && x.Date.Day == time.Day
                    select x.Index).ToArray().Select(x => Ep[x]).Sum();
        }

        private float CalculateB(ReportCriteria criteria, int vdf)
        {
            // The upper bound of the B = 1 range is 900 scaled by the same factor as the limit, so
            // 900, 1350 or 1800 cycles.
            var maxNegPosDiff = GetMaxNegPosDifference(criteria);
            var max = 900*GetMultiplicationFactor(criteria);

            // The first range includes its upper bound, so |vdf| exactly equal to max gives 1.
            // Example with factor 1: a vdf of 700 gives 1, and 1000 gives 3 + (1000
            // - 900) / 100 = 4.
            if (maxNegPosDiff < Math.Abs(vdf) && Math.Abs(vdf) <= max)
                return 1;
            else if (max < Math.Abs(vdf))
                return 3 + (Math.Abs(vdf) - max)/100;

            // Reached only when |vdf| is within the allowed difference.
            throw new ArgumentException("vdf out of bounds when calculating b");
        }

        public IEnumerable<StiVariable> GetVariables(Page4Model model, ReportCriteria myReportCriteria, ICriteriaResults results)
        {
            var enumTypeConverter = new EnumTypeConverter(typeof(OperatingConditionFDaily));
            string operatingCondition = enumTypeConverter.GetDisplayName(myReportCriteria.OperatingConditionFDaily);

            // Vdf is signed, so with only negative faulty days the maximum is negative.
            float maxVdf = model.FaultyIntervals.Any() ? model.FaultyIntervals.Max(x => x.Vdf) : 0;

            // Without faulty days the report shows the largest deviation of any complete day
            // instead; that is NaN when there are none.
            if (!model.FaultyIntervals.Any())
                maxVdf = (float)MaxPerDayCycles(results, myReportCriteria);

            object numberOfFaultyDays;
            object status;
            // NaN here means no complete day was measured, so the page reports N/A and a pass.
            if (double.IsNaN(maxVdf))
            {
                numberOfFaultyDays = "N/A";
                status = true;
            }
            else
            {
                numberOfFaultyDays = model.FaultyIntervals.Any() ? model.FaultyIntervals.Count() : 0;
                status = model.Status;
            }

            string maxMeasuredVdfString = double.IsNaN(maxVdf) ? "N/A" : maxVdf.ToString(CultureInfo.InvariantCulture);

            return new List<StiVariable>
				{
					new StiVariable("Page4", "SessionNumber_FDaily", model.SessionNumber),
				    new StiVariable("Page4", "Unit_CompensationFDaily", model.UnitCompensationString),
				    new StiVariable("Page4", "MaxNegPosDifferenceD1", model.MaxNegPosDifference),

				    new StiVariable("Page4", "NumberOfFaultyDays", numberOfFaultyDays),
				    new StiVariable("Page4", "MaxMeasuredVdf", maxMeasuredVdfString),
				    new StiVariable("Page4", "PassedfD", status),
				    new StiVariable("Page4", "CompUsdFD", model.CompUsdString),
				    new StiVariable("Page4", "OperatingConditionVDF", operatingCondition),
				};
        }

        /// <summary>
        /// With factor 1.5 this gives "± 900" followed by the localized cycles word.
        /// </summary>
        private string GetMaxNegPosDifferenceString(ReportCriteria criteria)
        {
            return string.Format("± {0} {1}", GetMaxNegPosDifference(criteria), OSResource.cycles);
        }

        private int GetMaxNegPosDifference(ReportCriteria criteria)
        {
            // 600 times the factor gives 600, 900 or 1200 cycles; the cast truncates.
            return (int)(600f * GetMultiplicationFactor(criteria));
        }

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

        /// <summary>
        /// A day has 86,400 seconds, so 50 Hz gives 4,320,000 nominal cycles.
        /// </summary>
        private double GetNominalNumberOfCycles(ReportCriteria reportCriteria)
        {
            return reportCriteria.NominalFrequency * TimeSpan.FromHours(24).TotalSeconds;
        }

        /// <summary>
        /// Groups the zero-crossing values by calendar day and keeps only the days between the
        /// first and the last group.
        /// </summary>
        private IEnumerable<IGrouping<DateTime, ChartDataRow>> GetCrossingsGroupByDay(ICriteriaResults results)
        {
            var zeroCrossings = GetZeroCrossingData(results);
            var timeAxis = results.Record.PQTimeAxis.ActualDateTime;
            // Each timestamp is moved back by the interval duration so a value stamped at its
            // interval's end counts toward the day its interval started; a value stamped 00:00
            // joins the previous day.
            var modifiedAxis = new DateTime[timeAxis.Length];
            for (int i = 0; i < timeAxis.Length; i++)
            {
                var dateTime = timeAxis[i];
                dateTime = dateTime.AddSeconds(-results.Record.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
                modifiedAxis[i] = dateTime;
            }

            // Value i is paired with timestamp i, so the zero-crossing array must not be longer
            // than the time axis.
            var days = from x in zeroCrossings.Select((x, i) => new ChartDataRow { Time = modifiedAxis[i], Value = x })
                       group x by new DateTime(x.Time.Year, x.Time.Month, x.Time.Day);

            // Count enumerates the grouping once and Skip/Take enumerates it again.
            int dayCount = days.Count();
            // Dropping the first and last day removes the days the recording starts and ends in;
            // with one or two days Take gets zero or a negative count and the result is empty.
            return days.Skip(1).Take(dayCount-2);
        }

        public static IEnumerable<float> GetZeroCrossingData(ICriteriaResults results)
        {
            // Uses the first channel of zero-crossing type and its first measurement array; a
            // record without such a channel yields an empty sequence, and then no days and no
            // faulty intervals.
            var zeroCrossings =
                results.Record.PQRecord.FindChannel(x => x.QuantityInfo.QuantityType == QuantityType.ZeroCrossing);
            if (zeroCrossings == null) return Enumerable.Empty<float>();
            var zeroCrossingsData = zeroCrossings.PQMeasurements[0].AsArray;
            return zeroCrossingsData;
        }

        public IEnumerable<ChartDataRow> GetChartData(ICriteriaResults results, ReportCriteria criteria)
        {
            var nominalNumberOfCycles = GetNominalNumberOfCycles(criteria);

            var daysGroupedByCycle = (from cycles in GetCrossingsGroupByDay(results)
                                      let sumOfCycles = cycles.Sum(x => x.Value)
                                      select new {Time = cycles.Key, Cycles = (double?) sumOfCycles - nominalNumberOfCycles})
                .ToList();

            // Thins the series to every skip-th day: 3000 days give skip 2 and 1500 points, while
            // under 1200 days every day is kept.
            int skip = daysGroupedByCycle.Count / 1200;
            if (skip == 0)
                skip = 1;
            var res = daysGroupedByCycle.Where((x, i) => i % skip == 0).Select(
                (x, i) => new ChartDataRow
                              {
                                  Value = (float)x.Cycles.Value,
                                  Time = x.Time
                              });

            return res;
        }
    }

    public class Page4FaultyIntervalModel
    {
        /// <summary>
        /// One-based row number, assigned in GetModel.
        /// </summary>
        public int d { get; set; }
        public DateTime FaultyDay { get; set; }
        public int Vdf { get; set; }
        public float B { get; set; }
        public float MaxDemand { get; set; }

        public string MaxDemandString
        {
            get
            {
                // Two decimals followed by the unit, e.g. "1234.50 kW" for a unit string of kW.
                return string.Format("{0:0.00} {1}", MaxDemand, MaxDemandUnit);
            }
        }

        public string MaxDemandUnit { get; set; }
    }

    public class Page4Model
    {
        public IEnumerable<Page4FaultyIntervalModel> FaultyIntervals { get; set; }
        public string MaxNegPosDifference { get; set; }
        public int SessionNumber { get; set; }
        public float UnitCompensation { get; set; }
        public float CompUsd { get; set; }

        public bool Status
        {
            get
            {
                // A null sequence counts as a failure, while an empty one is a pass.
                if (FaultyIntervals == null)
                    return false;
                return !FaultyIntervals.Any();
            }
        }

        public string CompUsdString
        {
            get
            {
                // Formatted with group separators and two decimals in the current culture,
                // followed by the localized dollar label.
                return CompUsd.ToString("n2",CultureInfo.CurrentCulture) + " " + OSResource.US_dollar;
            }
        }

        public string UnitCompensationString
        {
            get
            {
                return UnitCompensation.ToString("n2", CultureInfo.CurrentCulture) + " " + OSResource.US_dollar + " / " + OSResource.kWh;
            }
        }
    }
}
