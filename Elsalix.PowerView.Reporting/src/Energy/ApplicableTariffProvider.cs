/*
 * Chooses which tariff applies to one measurement interval. GetApplicableTariff trims the interval
 * time to whole seconds and asks GetAllApplicableTariffs for the tariffs whose recurrence pattern
 * matches that calendar day. It then builds a time-of-day window for each of them with
 * GetTariffRange and a window for the interval with GetCurrentRange. Among the tariffs whose
 * window overlaps the interval's window, the one with the highest Priority wins. The only state is
 * the tariff collection given to the constructor, which is read here but never changed.
 */
using System;
using System.Collections.Generic;
using Itenso.TimePeriod;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Reporting.Energy
{
    internal class ApplicableTariffProvider
    {
        /// <summary>
        /// Tariff set supplied at construction; each lookup scans it in its own enumeration order.
        /// </summary>
        private readonly TariffCollection _tariffs;

        public ApplicableTariffProvider(TariffCollection tariffs)
        {
            _tariffs = tariffs;
        }

        /// <summary>
        /// Returns the overlapping tariff with the greatest Priority, or null when no tariff
        /// matches the day or none overlaps the interval. The comparison is strict, so on equal
        /// priorities the tariff met first in the collection's order is kept.
        /// </summary>
        public Tariff GetApplicableTariff(DateTime currIntTime, EnergyChannelResultInfo energyChannelResultInfo)
        {
            Tariff maxPriorityTariff = null;

            // Drops the sub-second part, so 10:15:00.700 becomes 10:15:00 and all later date and
            // time comparisons work on whole seconds.
            currIntTime = currIntTime.AddTicks(-(currIntTime.Ticks % TimeSpan.TicksPerSecond));

            var applicableTariffs = GetAllApplicableTariffs(currIntTime);
            foreach (var tariff in applicableTariffs)
            {
                var tariffRange = GetTariffRange(currIntTime, tariff);
                var currentRange = GetCurrentRange(currIntTime, energyChannelResultInfo);
                if (currentRange.OverlapsWith(tariffRange))
                {
                    if (maxPriorityTariff == null)
                    {
                        maxPriorityTariff = tariff;
                    }
                    else
                    {
                        if (tariff.Priority > maxPriorityTariff.Priority)
                        {
                            maxPriorityTariff = tariff;
                        }
                    }
                }
            }

            return maxPriorityTariff;
        }
        /// <summary>
        /// Builds the interval's window from the record's IntervalDuration in seconds, reached
        /// through the measurement's chain of parents. Each end is pulled inward by 200 ms so that
        /// an interval which only touches a tariff boundary does not count as overlapping it. For a
        /// 900 s duration the two ends are 15 minutes apart before trimming and 14 min 59.6 s apart
        /// after.
        /// </summary>
        private static TimeRange GetCurrentRange(DateTime currIntTime, EnergyChannelResultInfo energyChannelResultInfo)
        {
            var timeToAdd = TimeSpan.FromSeconds(energyChannelResultInfo.Measurement.ParentChannel.ParentRecord.ParentPQDataSingleRecord.PQRecordProperties.ActualSettingsUsed.IntervalDuration);
            var prevIntTime = currIntTime.Add(timeToAdd);
            var timeRange = new TimeRange(prevIntTime, currIntTime);
            timeRange.Start = timeRange.Start.AddMilliseconds(200);
            timeRange.End = timeRange.End.AddMilliseconds(-200);

            return timeRange;
        }

        /// <summary>
        /// Anchors the tariff's start time of day on the interval's calendar date and gives the
        /// window the length of stop minus start. A tariff from 22:00 to 06:00 on the next day
        /// therefore yields a window from 22:00 on the interval's date to 06:00 on the following
        /// date. Milliseconds of the start are lost because the DateTime constructor takes only
        /// hours, minutes and seconds.
        /// </summary>
        private static TimeRange GetTariffRange(DateTime currIntTime, Tariff tariff)
        {
            var startingTime = new DateTime(currIntTime.Year, currIntTime.Month, currIntTime.Day, tariff.Period.StartBaseDateTime.Hour, tariff.Period.StartBaseDateTime.Minute, tariff.Period.StartBaseDateTime.Second);
            return new TimeRange(startingTime, tariff.Period.StopBaseDateTime - tariff.Period.StartBaseDateTime);
        }

        /// <summary>
        /// Filters the tariffs by recurrence pattern against the interval's date only, since time
        /// of day is left to the overlap test in GetApplicableTariff. Dummy, base and every-day
        /// patterns always pass. The weekday pattern admits Monday to Friday and the weekend
        /// pattern admits Saturday and Sunday.
        /// </summary>
        private IEnumerable<Tariff> GetAllApplicableTariffs(DateTime currIntTime)
        {
            List<Tariff> applicableTariffs = new List<Tariff>();
            foreach (var tariff in _tariffs)
            {
                if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.DummyType ||
                    tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.BaseType ||
                    tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.EveryDayType)
                {

                    // The continue skips the log line at the end of the loop body, so only tariffs
                    // that were not added reach it.
                    applicableTariffs.Add(tariff);
                    continue;
                }
                else if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.NoRecurrenceType)
                {
                    // Matching both day of year and year pins a non-recurring tariff to the single
                    // calendar date of its start.
                    if (currIntTime.DayOfYear == tariff.Period.StartBaseDateTime.DayOfYear)
                    {
                        if (currIntTime.Year == tariff.Period.StartBaseDateTime.Year)
                        {
                            applicableTariffs.Add(tariff);
                            continue;
                        }
                    }
                }
                else if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.EverySpecificDayOfTheWeekType)
                {
                    // Compares the interval's weekday with the weekday of the tariff's own start
                    // date, so a tariff whose start date falls on a Tuesday applies on every
                    // Tuesday.
                    if (currIntTime.DayOfWeek == tariff.Period.StartBaseDateTime.DayOfWeek)
                    {
                        applicableTariffs.Add(tariff);
                        continue;
                    }
                }
                else if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.EveryWeekdayType)
                {
                    if (currIntTime.DayOfWeek != DayOfWeek.Sunday && currIntTime.DayOfWeek != DayOfWeek.Saturday)
                    {
                        applicableTariffs.Add(tariff);
                        continue;
                    }
                }
                else if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.EveryMondayType)
                {
                    if (currIntTime.DayOfWeek == DayOfWeek.Monday)
                    {
                        applicableTariffs.Add(tariff);
                        continue;
                    }
                }
                else if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.EveryTuesdayType)
                {
                    if (currIntTime.DayOfWeek == DayOfWeek.Tuesday)
                    {
                        applicableTariffs.Add(tariff);
                        continue;
                    }
                }
                else if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.EveryWednesdayType)
                {
                    if (currIntTime.DayOfWeek == DayOfWeek.Wednesday)
                    {
                        applicableTariffs.Add(tariff);
                        continue;
                    }
                }
                else if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.EveryThursdayType)
                {
                    if (currIntTime.DayOfWeek == DayOfWeek.Thursday)
                    {
                        applicableTariffs.Add(tariff);
                        continue;
                    }
                }
                else if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.EveryFridayType)
                {
                    if (currIntTime.DayOfWeek == DayOfWeek.Friday)
                    {
                        applicableTariffs.Add(tariff);
                        continue;
                    }
                }
                else if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.EverySaturdayType)
                {
                    if (currIntTime.DayOfWeek == DayOfWeek.Saturday)
                    {
                        applicableTariffs.Add(tariff);
                        continue;
                    }
                }
                else if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.EverySundayType)
                {
                    if (currIntTime.DayOfWeek == DayOfWeek.Sunday)
                    {
                        applicableTariffs.Add(tariff);
                        continue;
                    }
                }
                else if (tariff.Period.RecurrencePatternElementType is RecurrencePatternElementType.EveryWeekendType)
                {
                    if (currIntTime.DayOfWeek == DayOfWeek.Sunday || currIntTime.DayOfWeek == DayOfWeek.Saturday)
                    {
                        applicableTariffs.Add(tariff);
                        continue;
                    }
                }

                // Reached by every tariff not added above: both patterns that none of the branches
                // recognises and recognised patterns whose day does not match.
                Log.WriteLine($"Unknown tariff error: {tariff}");
            }

            return applicableTariffs;
        }
    }
}
