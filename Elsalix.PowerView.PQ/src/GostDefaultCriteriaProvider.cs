/*
 * Builds the default power-quality criteria for the GOST_P_54149_2010 standard and serves the
 * event duration and residual-voltage class tables. GetDefault appends criteria to one list in a
 * fixed order: voltage deviation, frequency, THD, harmonics, interharmonics, unsymmetry, flicker,
 * and finally a single swell event criterion. It then wraps the list in a ListCriteriaProvider
 * together with the settings. Harmonic and THD limits come from static tables, indexed by a
 * voltage group derived from the nominal voltage. The injected IInstrumentBasedGostCriteria
 * supplies interval types for several quantities and adds the whole unsymmetry block.
 */
using Elsalix.PowerView.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// Every field is readonly and set at construction, so each GetDefault call builds a fresh list
    /// from the same tables.
    /// </summary>
    public class GostDefaultCriteriaProvider : ICriteriaProvider
    {
        /// <summary>
        /// Supplies the default interval type for harmonic, interharmonic, flicker and frequency
        /// criteria, and appends the unsymmetry criteria. Voltage deviation and THD use fixed
        /// interval types instead.
        /// </summary>
        private readonly IInstrumentBasedGostCriteria _criteriaProvider;

        public GostDefaultCriteriaProvider(IInstrumentBasedGostCriteria criteriaProvider)
        {
            _criteriaProvider = criteriaProvider;
        }

        /// <summary>
        /// Each row holds a harmonic order followed by four percent limits, one per voltage group
        /// from GetVoltageRangeGroup. Index 0 is below 1000 V, 1 is below 30000 V, 2 is below
        /// 110000 V, and 3 is at or above that. Every row must therefore keep exactly four values.
        /// </summary>
        private static readonly GostDefaultCriteriaProvider.HarmData[] OddHarmonicsNotMult3 =
        {
            new GostDefaultCriteriaProvider.HarmData(5, 6.0, 4.0, 3.0, 1.5),
            new GostDefaultCriteriaProvider.HarmData(7, 5.0, 3.0, 2.5, 1.0),
            new GostDefaultCriteriaProvider.HarmData(11, 3.5, 2.0, 2.0, 1.0),
            new GostDefaultCriteriaProvider.HarmData(13, 3.0, 2.0, 1.5, 0.7),
            new GostDefaultCriteriaProvider.HarmData(17, 2.0, 1.5, 1.0, 0.5),
            new GostDefaultCriteriaProvider.HarmData(19, 1.5, 1.0, 1.0, 0.4),
            new GostDefaultCriteriaProvider.HarmData(23, 1.5, 1.0, 1.0, 0.4),
            new GostDefaultCriteriaProvider.HarmData(25, 1.5, 1.0, 1.0, 0.4),
            new GostDefaultCriteriaProvider.HarmData(29, 1.5, 1.0, 1.0, 0.4),
            new GostDefaultCriteriaProvider.HarmData(31, 1.5, 1.0, 1.0, 0.4),
            new GostDefaultCriteriaProvider.HarmData(35, 1.5, 1.0, 1.0, 0.4),
            new GostDefaultCriteriaProvider.HarmData(37, 1.5, 1.0, 1.0, 0.4)
        };

        /// <summary>
        /// Holds odd multiples of three up to 21 only. Orders 27, 33 and 39 are generated in
        /// GetHarmonicLimits with 0.2 in every group.
        /// </summary>
        private static readonly GostDefaultCriteriaProvider.HarmData[] OddHarmonicsMult3 =
        {
            new GostDefaultCriteriaProvider.HarmData(3, 5.0, 3.0, 3.0, 1.5),
            new GostDefaultCriteriaProvider.HarmData(9, 1.5, 1.0, 1.0, 0.4),
            new GostDefaultCriteriaProvider.HarmData(15, 0.3, 0.3, 0.3, 0.2),
            new GostDefaultCriteriaProvider.HarmData(21, 0.2, 0.2, 0.2, 0.2)
        };

        /// <summary>
        /// Holds even orders up to 12 only. Orders 14 through 40 are generated in GetHarmonicLimits
        /// with 0.2 in every group.
        /// </summary>
        private static readonly GostDefaultCriteriaProvider.HarmData[] EvenHarmonics =
        {
            new GostDefaultCriteriaProvider.HarmData(2, 2.0, 1.5, 1.0, 0.5),
            new GostDefaultCriteriaProvider.HarmData(4, 1.0, 0.7, 0.5, 0.3),
            new GostDefaultCriteriaProvider.HarmData(6, 0.5, 0.3, 0.3, 0.2),
            new GostDefaultCriteriaProvider.HarmData(8, 0.5, 0.3, 0.3, 0.2),
            new GostDefaultCriteriaProvider.HarmData(10, 0.5, 0.3, 0.3, 0.2),
            new GostDefaultCriteriaProvider.HarmData(12, 0.2, 0.2, 0.2, 0.2)
        };

        /// <summary>
        /// THD limits per voltage group for the 100 percent criterion. For example, group 0 (a 230
        /// V nominal) gives 12.0 and group 3 gives 3.0.
        /// </summary>
        private static readonly double[] Thd100Percent = { 12.0, 8.0, 6.0, 3.0 };

        /// <summary>
        /// THD limits per voltage group for the 95 percent criterion. For example, group 0 gives
        /// 8.0 and group 2 gives 4.0.
        /// </summary>
        private static readonly double[] Thd95Percent = { 8.0, 5.0, 4.0, 2.0 };

        /// <summary>
        /// Exclusive upper bounds in volts, so a nominal voltage equal to a bound falls into the
        /// next group: 1000 V is group 1. The array's length plus one must equal the number of
        /// limits in each HarmData row and the length of the THD arrays.
        /// </summary>
        private static readonly int[] VoltageUpperRanges = { 1000, 30000, 110000 };

        /// <summary>
        /// Shared by dips and swells in GetEventDurationClassesInMs. It holds six contiguous
        /// millisecond bands from 10 to 60000, each starting where the previous one ends.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventSwellDurationClasses = new ReadOnlyCollection<Range<int>>(
                new List<Range<int>>
                {
                    new Range<int>(10, 200),
                    new Range<int>(200, 500),
                    new Range<int>(500, 1000),
                    new Range<int>(1000, 5000),
                    new Range<int>(5000, 20000),
                    new Range<int>(20000, 60000)
                }
            );

        /// <summary>
        /// Swell residual-voltage bands in percent, listed from the highest (160-180) down to
        /// 110-120.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventSwellResidualVoltageClasses = new ReadOnlyCollection<Range<int>>(
                new List<Range<int>>
                {
                    new Range<int>(160, 180),
                    new Range<int>(140, 160),
                    new Range<int>(120, 140),
                    new Range<int>(110, 120)
                }
            );

        /// <summary>
        /// Interruption duration bands starting at 0 ms. The last band runs open-ended up to
        /// int.MaxValue.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventInterruptionDurationClasses = new ReadOnlyCollection<Range<int>>(
                new List<Range<int>>
                {
                    new Range<int>(0, 500),
                    new Range<int>(500, 1000),
                    new Range<int>(1000, 5000),
                    new Range<int>(5000, 20000),
                    new Range<int>(20000, 60000),
                    new Range<int>(60000, 180000),
                    new Range<int>(180000, int.MaxValue)
                }
            );

        /// <summary>
        /// Dip residual-voltage bands in percent, ordered from the shallowest (85-95) to the
        /// deepest (0-10).
        /// </summary>
        private readonly ReadOnlyCollection<Range<int>> _eventDipResidualVoltageClasses =
            new ReadOnlyCollection<Range<int>>(
                new List<Range<int>>
                {
                    new Range<int>(85, 95),
                    new Range<int>(70, 85),
                    new Range<int>(40, 70),
                    new Range<int>(10, 40),
                    new Range<int>(0, 10)
                }
            );

        /// <summary>
        /// Interruptions have a single residual band, 0 to 5 percent.
        /// </summary>
        private readonly ReadOnlyCollection<Range<int>> _eventInterruptionResidualVoltageClasses =
            new ReadOnlyCollection<Range<int>>(
                new List<Range<int>>
                {
                    new Range<int>(0, 5)
                }
            );

        /// <summary>
        /// Yields one percent criterion for each harmonic order from 2 to 40, each with limit 0.0
        /// at 100 percent. Because this is an iterator, _criteriaProvider is only asked for the
        /// interval type when the caller enumerates, which AddRange does at once.
        /// </summary>
        private IEnumerable<PQCriteria> GetDefaultInterHarmonicCriteria()
        {
            IEnumerable<GostDefaultCriteriaProvider.HarmLimit> limits = GetInterHarmonicLimits();
            foreach (GostDefaultCriteriaProvider.HarmLimit limit in limits)
            {
                QuantityInfo qty = new QuantityInfo(QuantityType.VoltageInterHarmonic, PhaseType.Undefined, 0,
                    _criteriaProvider.GetDefaultIntervalType(QuantityType.VoltageInterHarmonic), limit.HarmNo, false);
                UnitInfo unit = new UnitInfo(Unit.Percent);
                PQCriteria crit = new PQCriteria(qty, unit, 0.0, 0.0, limit.Limit, limit.PercentIntervals);
                yield return crit;
            }
        }

        /// <summary>
        /// Yields two criteria per harmonic order, 78 in all for orders 2 to 40. The first uses the
        /// table limit for the nominal voltage's group at 95 percent; the second uses 1.5 times
        /// that limit at 100 percent.
        /// </summary>
        private IEnumerable<PQCriteria> GetDefaultHarmonicCriteria(AnalysisSettings settings)
        {
            IEnumerable<GostDefaultCriteriaProvider.HarmLimit> limits = GetHarmonicLimits(settings.NominalVoltage);
            foreach (GostDefaultCriteriaProvider.HarmLimit limit in limits)
            {
                QuantityInfo qty = new QuantityInfo(QuantityType.VoltageHarmonic, PhaseType.Undefined, 0,
                    _criteriaProvider.GetDefaultIntervalType(QuantityType.VoltageHarmonic), limit.HarmNo, false);
                UnitInfo unit = new UnitInfo(Unit.Percent);
                PQCriteria crit = new PQCriteria(qty, unit, 0.0, 0.0, limit.Limit, limit.PercentIntervals);
                yield return crit;
            }
        }

        /// <summary>
        /// Yields exactly two THD criteria, 95 percent first and then 100 percent. Both use
        /// interval type THDpercAvg rather than one from _criteriaProvider.
        /// </summary>
        private IEnumerable<PQCriteria> GetDefaultTHDCriteria(AnalysisSettings settings)
        {
            IEnumerable<GostDefaultCriteriaProvider.HarmLimit> limits = GetTHDLimits(settings.NominalVoltage);
            foreach (GostDefaultCriteriaProvider.HarmLimit limit in limits)
            {
                yield return new PQCriteria(
                    new QuantityInfo(QuantityType.VoltageTHD, PhaseType.Undefined, 0, IntervalType.THDpercAvg),
                    new UnitInfo(Unit.Percent), 0.0, 0.0, limit.Limit, limit.PercentIntervals);
            }
        }

        /// <summary>
        /// The order of these calls fixes the order of criteria inside the returned provider. The
        /// unsymmetry criteria are written by the injected provider straight into the same list,
        /// between interharmonics and flicker.
        /// </summary>
        public IPQCriteriaProvider GetDefault(AnalysisSettings settings, PQDataSingleRecord rec)
        {
            var criteriaList = new List<PQCriteria>();

            this.AddVoltageDeviationCriteria(criteriaList);
            this.AddFrequencyCriteria(settings, criteriaList);
            this.AddTHDCriteria(settings, criteriaList);
            this.AddHarmonicsCriteria(settings, criteriaList);
            this.AddInterHarmonicsCriteria(criteriaList);
            this._criteriaProvider.AddUnsymmetryCriteria(criteriaList);
            this.AddFlickerCriteria(criteriaList);
            AddEventsCriteria(criteriaList);

            return new ListCriteriaProvider(PQStandard.GOST_P_54149_2010, settings, criteriaList);
        }

        /// <summary>
        /// Adds one swell criterion with the values 0.0, 0.0, 30.0 and 100.0. Dips and
        /// interruptions get no criterion here, only the class tables below.
        /// </summary>
        private static void AddEventsCriteria(ICollection<PQCriteria> criteriaList)
        {
            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.Events, PhaseType.Undefined), UnitInfo.Empty, EventType.Swell,
                0.0, 0.0, 30.0, 100.0));
        }

        /// <summary>
        /// Adds a PLT limit of 1.0 and a PST limit of 1.38, both at 100 percent of intervals.
        /// </summary>
        private void AddFlickerCriteria(ICollection<PQCriteria> criteriaList)
        {
            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.FlickerPLT, PhaseType.Undefined, 0,
                    _criteriaProvider.GetDefaultIntervalType(QuantityType.FlickerPLT)),
                UnitInfo.Empty, 0.0, 0.0, 1.0, 100.0));

            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.FlickerPST, PhaseType.Undefined, 0,
                    _criteriaProvider.GetDefaultIntervalType(QuantityType.FlickerPLT)),
                UnitInfo.Empty, 0.0, 0.0, 1.38, 100.0));
        }

        private void AddInterHarmonicsCriteria(List<PQCriteria> criteriaList)
        {
            criteriaList.AddRange(this.GetDefaultInterHarmonicCriteria());
        }

        private void AddHarmonicsCriteria(AnalysisSettings settings, List<PQCriteria> criteriaList)
        {
            criteriaList.AddRange(this.GetDefaultHarmonicCriteria(settings));
        }

        private void AddTHDCriteria(AnalysisSettings settings, List<PQCriteria> criteriaList)
        {
            criteriaList.AddRange(this.GetDefaultTHDCriteria(settings));
        }

        /// <summary>
        /// Adds two criteria on the same frequency quantity, both passing the nominal frequency
        /// from settings. One has offsets of -0.2 and +0.2 Hz at 95 percent; the other has -0.4 and
        /// +0.4 Hz at 100 percent.
        /// </summary>
        private void AddFrequencyCriteria(AnalysisSettings settings, ICollection<PQCriteria> criteriaList)
        {
            double nominalFrequency = settings.NominalFrequency;
            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined, 0,
                    _criteriaProvider.GetDefaultIntervalType(QuantityType.Frequency)), new UnitInfo(Unit.Hertz),
                nominalFrequency, -0.2, 0.2, 95.0));
            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined, 0,
                    _criteriaProvider.GetDefaultIntervalType(QuantityType.Frequency)), new UnitInfo(Unit.Hertz),
                nominalFrequency, -0.4, 0.4, 100.0));
        }

        /// <summary>
        /// First adds untimed 10 percent limits for positive and negative deviation.
        /// Tariff-specific limits follow, with windows of 0-7 h, 7-22 h and 22-24 h that together
        /// cover the day without gaps. Negative deviation gets 8.0, 5.5 and 8.0 percent across
        /// those windows; positive deviation gets 10.5, 11.0 and 10.5.
        /// </summary>
        private void AddVoltageDeviationCriteria(ICollection<PQCriteria> criteriaList)
        {
            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.VoltagePositiveDeviationPerc, PhaseType.Undefined, 0,
                    IntervalType.RmsAvg),
                new UnitInfo(Unit.Percent), 0.0, 0.0, 10.0, 100.0));

            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.VoltageNegativeDeviationPerc, PhaseType.Undefined, 0,
                    IntervalType.RmsAvg),
                new UnitInfo(Unit.Percent), 0.0, 0.0, 10.0, 100.0));

            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.VoltageNegativeDeviationPerc, PhaseType.Undefined, 0,
                    IntervalType.RmsAvg),
                new UnitInfo(Unit.Percent), 0.0, 0.0, 8.0, 100.0, PQCriteriaTariffEnum.LowTariff.ToString(),
                new TimeSpan(0, 0, 0), new TimeSpan(7, 0, 0)));

            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.VoltageNegativeDeviationPerc, PhaseType.Undefined, 0,
                    IntervalType.RmsAvg),
                new UnitInfo(Unit.Percent), 0.0, 0.0, 5.5, 100.0, PQCriteriaTariffEnum.HighTariff.ToString(),
                new TimeSpan(7, 0, 0), new TimeSpan(22, 0, 0)));

            // TimeSpan(24, 0, 0) equals one full day and ends the last window, instead of wrapping
            // back to zero.
            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.VoltageNegativeDeviationPerc, PhaseType.Undefined, 0,
                    IntervalType.RmsAvg),
                new UnitInfo(Unit.Percent), 0.0, 0.0, 8.0, 100.0, PQCriteriaTariffEnum.LowTariff.ToString(),
                new TimeSpan(22, 0, 0), new TimeSpan(24, 0, 0)));

            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.VoltagePositiveDeviationPerc, PhaseType.Undefined, 0,
                    IntervalType.RmsAvg),
                new UnitInfo(Unit.Percent), 0.0, 0.0, 10.5, 100.0, PQCriteriaTariffEnum.LowTariff.ToString(),
                new TimeSpan(0, 0, 0), new TimeSpan(7, 0, 0)));

            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.VoltagePositiveDeviationPerc, PhaseType.Undefined, 0,
                    IntervalType.RmsAvg),
                new UnitInfo(Unit.Percent), 0.0, 0.0, 11.0, 100.0, PQCriteriaTariffEnum.HighTariff.ToString(),
                new TimeSpan(7, 0, 0), new TimeSpan(22, 0, 0)));

            criteriaList.Add(new PQCriteria(
                new QuantityInfo(QuantityType.VoltagePositiveDeviationPerc, PhaseType.Undefined, 0,
                    IntervalType.RmsAvg),
                new UnitInfo(Unit.Percent), 0.0, 0.0, 10.5, 100.0, PQCriteriaTariffEnum.LowTariff.ToString(),
                new TimeSpan(22, 0, 0), new TimeSpan(24, 0, 0)));
        }

        /// <summary>
        /// Yields every harmonic order from 2 to 40 exactly once, 39 rows in all, but not in
        /// ascending order. Table rows are interleaved with generated 0.2 rows, so both callers
        /// sort by HarmNo.
        /// </summary>
        private static IEnumerable<GostDefaultCriteriaProvider.HarmData> GetHarmonicLimits()
        {
            foreach (var harm2 in OddHarmonicsNotMult3)
            {
                yield return harm2;
            }

            foreach (var harm3 in OddHarmonicsMult3)
            {
                yield return harm3;
            }

            // Stepping by six from 27 stays on odd multiples of three, giving 27, 33 and 39; the
            // next value, 45, exceeds 40.
            for (int i = 27; i <= 40; i += 6)
            {
                yield return new GostDefaultCriteriaProvider.HarmData(i, 0.2, 0.2, 0.2, 0.2);
            }

            foreach (var harm4 in EvenHarmonics)
            {
                yield return harm4;
            }

            // Produces the fourteen even orders from 14 to 40 inclusive, so the even set joins
            // EvenHarmonics without overlap.
            for (int j = 14; j <= 40; j += 2)
            {
                yield return new GostDefaultCriteriaProvider.HarmData(j, 0.2, 0.2, 0.2, 0.2);
            }

            yield break;
        }

        /// <summary>
        /// Returns the index of the first bound strictly greater than the voltage, or 3 when none
        /// is. For example, 230 gives 0, 10000 gives 1, 35000 gives 2 and 110000 gives 3. The
        /// result indexes HarmData.Limits and both THD arrays, which all have four entries.
        /// </summary>
        private static int GetVoltageRangeGroup(double nominalVoltageInVolts)
        {
            for (int i = 0; i < VoltageUpperRanges.Length; i++)
            {
                if (nominalVoltageInVolts < VoltageUpperRanges[i])
                {
                    return i;
                }
            }

            return VoltageUpperRanges.Length;
        }

        /// <summary>
        /// Reuses only the sorted harmonic orders, each with limit 0.0 and 100 percent. The
        /// per-group limit values are ignored here.
        /// </summary>
        private static IEnumerable<GostDefaultCriteriaProvider.HarmLimit> GetInterHarmonicLimits()
        {
            foreach (var data in (from i in GetHarmonicLimits()
                                  orderby i.HarmNo
                                  select i))
            {
                yield return new HarmLimit(data.HarmNo, 0.0, 100.0);
            }

            yield break;
        }

        /// <summary>
        /// For example, at a 230 V nominal (group 0), order 5 yields 6.0 at 95 percent and 9.0 at
        /// 100 percent. Order 2 yields 2.0 and 3.0.
        /// </summary>
        private static IEnumerable<GostDefaultCriteriaProvider.HarmLimit> GetHarmonicLimits(double nominalVoltage)
        {
            int idx = GetVoltageRangeGroup(nominalVoltage);
            foreach (GostDefaultCriteriaProvider.HarmData h in from i in GetHarmonicLimits()
                                                               orderby i.HarmNo
                                                               select i)
            {
                yield return new GostDefaultCriteriaProvider.HarmLimit(h.HarmNo, h.Limits[idx], 95.0);
                yield return new GostDefaultCriteriaProvider.HarmLimit(h.HarmNo, h.Limits[idx]*1.5, 100.0);
            }

            yield break;
        }

        /// <summary>
        /// Uses the same voltage grouping as the harmonics, with HarmNo set to 0, which
        /// GetDefaultTHDCriteria does not read. At 10000 V (group 1) this gives 5.0 at 95 percent
        /// and 8.0 at 100 percent.
        /// </summary>
        private IEnumerable<GostDefaultCriteriaProvider.HarmLimit> GetTHDLimits(double nominalVoltage)
        {
            int idx = GetVoltageRangeGroup(nominalVoltage);
            yield return new HarmLimit(0, Thd95Percent[idx], 95.0);
            yield return new HarmLimit(0, Thd100Percent[idx], 100.0);
            yield break;
        }

        /// <summary>
        /// Dips and swells share one duration table. Any other event type throws
        /// NotImplementedException.
        /// </summary>
        public IEnumerable<Range<int>> GetEventDurationClassesInMs(EventType type)
        {
            if (type == EventType.Dip || type == EventType.Swell)
            {
                return EventSwellDurationClasses;
            }

            if (type == EventType.Interruption)
            {
                return EventInterruptionDurationClasses;
            }

            throw new NotImplementedException("Event type: " + type);
        }

        /// <summary>
        /// Dip, swell and interruption each have their own residual-voltage table. Other event
        /// types throw NotImplementedException.
        /// </summary>
        public IEnumerable<Range<int>> GetEventResidualVoltageClassesInPercent(EventType type)
        {
            if (type == EventType.Dip)
            {
                return _eventDipResidualVoltageClasses;
            }

            if (type == EventType.Swell)
            {
                return EventSwellResidualVoltageClasses;
            }

            if (type == EventType.Interruption)
            {
                return _eventInterruptionResidualVoltageClasses;
            }

            throw new NotImplementedException("Event type: " + type);
        }

        /// <summary>
        /// Holds one harmonic order with its per-voltage-group limits. params lets the tables pass
        /// the four limits inline, and the resulting array is stored as given.
        /// </summary>
        private class HarmData
        {
            public int HarmNo { get; }

            public double[] Limits { get; }

            public HarmData(int h, params double[] limits)
            {
                HarmNo = h;
                Limits = limits;
            }
        }

        /// <summary>
        /// Holds a single derived limit: the order (0 for THD), the percent limit, and the share of
        /// intervals it applies to, which is always 95 or 100 in this class.
        /// </summary>
        private class HarmLimit
        {
            public int HarmNo { get; }

            public double Limit { get; }

            public double PercentIntervals { get; }

            public HarmLimit(int h, double limit, double percIntervals)
            {
                HarmNo = h;
                Limit = limit;
                PercentIntervals = percIntervals;
            }
        }
    }
}
