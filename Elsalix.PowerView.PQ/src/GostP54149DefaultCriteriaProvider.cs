/*
 * Builds the default power-quality limits for GOST P 54149-2010 and answers event classification
 * queries. GetDefault appends criteria group by group into one list (voltage deviation, frequency,
 * THD, harmonics, interharmonics, unbalance, flicker, events) and wraps that list in a
 * ListCriteriaProvider. Harmonic and THD limits come from static tables. Those tables are indexed
 * by a voltage group derived from the nominal voltage. Several criteria take their averaging
 * interval from GetDefaultIntervalType, which depends on the instrument family given to the
 * constructor. The two event-class methods return fixed duration and residual-voltage ranges per
 * event type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// Default criteria provider for Russian PQ standard GOST P 54149-2010
    /// </summary>
    [Guid("9151F58F-7F10-4C36-BABA-799C9C2D7A97")]
    public class GOSTP54149DefaultCriteriaProvider : ICriteriaProvider
    {
        /// <summary>
        /// Fixed at construction and used in exactly two places: the interval types
        /// GetDefaultIntervalType returns, and the quantities AddUnsymmetryCriteria resolves
        /// interval types from.
        /// </summary>
        private readonly Family _instrumentFamily;
        /// <summary>
        /// Dip residual-voltage classes in percent, ordered from the shallowest dip (85 to 95) to
        /// the deepest (0 to 10). Neighbouring classes share a boundary value, so which class owns
        /// a boundary depends on how Range&lt;int&gt; tests containment.
        /// </summary>
        private readonly ReadOnlyCollection<Range<int>> _eventDipResidualVoltageClasses = new ReadOnlyCollection<Range<int>>(new[]
                                                         {
                                                             new Range<int>(85, 95),
                                                             new Range<int>(70, 85),
                                                             new Range<int>(40, 70),
                                                             new Range<int>(10, 40),
                                                             new Range<int>(0, 10),
                                                         });
        /// <summary>
        /// Interruptions have a single residual-voltage class of 0 to 5 percent.
        /// </summary>
        private readonly ReadOnlyCollection<Range<int>> _eventInterruptionResidualVoltageClasses = new ReadOnlyCollection<Range<int>>(new[] { new Range<int>(0, 5) });
        /// <summary>
        /// Any family other than PowerPV gets only the shared interval mappings in
        /// GetDefaultIntervalType and the non-PowerPV unbalance rows.
        /// </summary>
        public GOSTP54149DefaultCriteriaProvider(Family instrumentFamily)
        {
            _instrumentFamily = instrumentFamily;
        }

        /// <summary>
        /// One emitted limit: the harmonic order (0 for THD), the limit in percent, and the share
        /// of intervals (95 or 100) that the limit applies to.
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

        /// <summary>
        /// One table row: a harmonic order with one limit per voltage group. Limits must hold at
        /// least four values, because GetVoltageRangeGroup can return index 3.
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
        /// Yields one interharmonic criterion per harmonic order from 2 to 40. Each takes its limit
        /// and interval share from GetInterHarmonicLimits.
        /// </summary>
        IEnumerable<PQCriteria> GetDefaultInterHarmonicCriteria()
        {
            foreach(var i in GetInterHarmonicLimits())
                yield return new PQCriteria(new QuantityInfo(QuantityType.VoltageInterHarmonic, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageInterHarmonic), i.HarmNo, false), new UnitInfo(Unit.Percent), 0, 0, i.Limit, i.PercentIntervals);
        }

        /// <summary> Harmonics that are not multiple of 3 </summary>
        private static readonly HarmData[] OddHarmonicsNotMult3 = new[]
            {
                new HarmData(5, 6, 4, 3, 1.5),
                new HarmData(7, 5, 3, 2.5, 1),
                new HarmData(11, 3.5, 2, 2, 1),
                new HarmData(13, 3, 2, 1.5, 0.7),
                new HarmData(17, 2, 1.5, 1, 0.5),
                new HarmData(19, 1.5, 1, 1, 0.4),
                new HarmData(23, 1.5, 1, 1, 0.4),
                new HarmData(25, 1.5, 1, 1, 0.4),
                new HarmData(29, 1.5, 1, 1, 0.4),
                new HarmData(31, 1.5, 1, 1, 0.4),
                new HarmData(35, 1.5, 1, 1, 0.4),
                new HarmData(37, 1.5, 1, 1, 0.4)
            };

        /// <summary> Harmonics that are multiple of 3 </summary>
        private static readonly HarmData[] OddHarmonicsMult3 = new[]
                                                               {
                                                                   new HarmData(3, 5, 3, 3, 1.5),
                                                                   new HarmData(9, 1.5, 1, 1, 0.4),
                                                                   new HarmData(15, 0.3, 0.3, 0.3, 0.2),
                                                                   new HarmData(21, 0.2, 0.2, 0.2, 0.2),
                                                               };

        /// <summary> Even harmonics </summary> 
        private static readonly HarmData[] EvenHarmonics = {
                                                               new HarmData(2, 2, 1.5, 1, 0.5),
                                                               new HarmData(4, 1, 0.7, 0.5, 0.3),
                                                               new HarmData(6, 0.5, 0.3, 0.3, 0.2),
                                                               new HarmData(8, 0.5, 0.3, 0.3, 0.2),
                                                               new HarmData(10, 0.5, 0.3, 0.3, 0.2),
                                                               new HarmData(12, 0.2, 0.2, 0.2, 0.2),
                                                           };

        /// <summary>
        /// THD limits in percent that apply over 100% of intervals, indexed by voltage group. For
        /// example, group 0 (below 1000 V) gives 12.
        /// </summary>
        private static readonly double[] Thd100Percent = new double[] { 12, 8, 6, 3 };
        /// <summary>
        /// THD limits that apply over 95% of intervals, indexed by voltage group. Group 0 gives 8.
        /// </summary>
        private static readonly double[] Thd95Percent = new double[] { 8, 5, 4, 2 };
        /// <summary>
        /// Exclusive upper bounds in volts that split nominal voltages into groups 0 to 3. Anything
        /// at or above the last bound falls into group 3.
        /// </summary>
        private static readonly int[] VoltageUpperRanges = new[] { 1000, 30000, 110000 };

        /// <summary>
        /// Duration classes in milliseconds, from 10 ms to 60 s. Dips and swells both use these.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventSwellDurationClasses =
            new ReadOnlyCollection<Range<int>>(new[]
                                                    {
                                                        new Range<int>(10, 200),
                                                        new Range<int>(200, 500),
                                                        new Range<int>(500, 1000),
                                                        new Range<int>(1000, 5000),
                                                        new Range<int>(5000, 20000),
                                                        new Range<int>(20000, 60000)
                                                    });

        /// <summary>
        /// Swell voltage classes in percent, ordered from the highest band (160 to 180) down to the
        /// lowest (110 to 120).
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventSwellResidualVoltageClasses =
            new ReadOnlyCollection<Range<int>>(new[]
                                                    {
                                                        new Range<int>(160, 180),
                                                        new Range<int>(140, 160),
                                                        new Range<int>(120, 140),
                                                        new Range<int>(110, 120),
                                                    });

        /// <summary>
        /// Interruption durations in milliseconds. The last class runs up to int.MaxValue so that
        /// any longer interruption still falls into a class.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventInterruptionDurationClasses =
            new ReadOnlyCollection<Range<int>>(new[]
                                                    {
                                                        new Range<int>(0, 500),
                                                        new Range<int>(500, 1000),
                                                        new Range<int>(1000, 5000),
                                                        new Range<int>(5000, 20000),
                                                        new Range<int>(20000, 60000),
                                                        new Range<int>(60000, 180000),
                                                        new Range<int>(180000, int.MaxValue),
                                                    });

        /// <summary>
        /// Picks the averaging interval after stripping sign and qualifier from the quantity.
        /// PowerPV is checked against its own mapping first. Quantities missing from that mapping
        /// fall through to the shared switch, so for PowerPV VoltageTHD still resolves to
        /// THDpercAvg and FlickerPLT to RmsAvg. Anything matched by neither switch yields
        /// IntervalType.Undefined.
        /// </summary>
        private IntervalType GetDefaultIntervalType(QuantityType quantity)
        {
            var quantityType = PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantity); // remove any sign and qualifier
            if (this._instrumentFamily == Family.PowerPV)
            {
                switch (quantityType)
                {
                    case QuantityType.Frequency:      
                        return IntervalType.RmsAvgOn;
                    case QuantityType.VoltageHarmonic:
                    case QuantityType.VoltageInterHarmonic:
                        return IntervalType.HarmAvgPercPV;
                    case QuantityType.NegativeSequenceVoltageRatio:
                    case QuantityType.ZeroSequenceVoltageRatio:
                        return IntervalType.RmsAvg;
                }
            }
            switch (quantityType)
            {
                case QuantityType.Frequency:
                case QuantityType.FlickerPLT:
                case QuantityType.VoltageUnsymmetry:
                    return IntervalType.RmsAvg;
                case QuantityType.VoltageTHD:
                    return IntervalType.THDpercAvg;
                case QuantityType.VoltageHarmonic:
                case QuantityType.VoltageInterHarmonic:
                    return IntervalType.HarmAvgPerc;
                default:
                    return IntervalType.Undefined;
            }
        }

        /// <summary>
        /// Emits two criteria per harmonic order, as produced by GetHarmonicLimits(double): the
        /// table limit over 95% of intervals and 1.5 times that limit over 100%.
        /// </summary>
        IEnumerable<PQCriteria> GetDefaultHarmonicCriteria(AnalysisSettings settings)
        {
            foreach (var i in GetHarmonicLimits(settings.NominalVoltage))
                yield return new PQCriteria(new QuantityInfo(QuantityType.VoltageHarmonic, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageHarmonic), i.HarmNo, false), new UnitInfo(Unit.Percent), 0, 0, i.Limit, i.PercentIntervals);
        }

        /// <summary>
        /// Both THD criteria use THDpercAvg directly rather than GetDefaultIntervalType, so the
        /// instrument family has no effect on them.
        /// </summary>
        IEnumerable<PQCriteria> GetDefaultTHDCriteria(AnalysisSettings settings)
        {
            foreach(var hl in GetTHDLimits(settings.NominalVoltage))
                yield return new PQCriteria(new QuantityInfo(QuantityType.VoltageTHD, PhaseType.Undefined, 0, IntervalType.THDpercAvg), new UnitInfo(Unit.Percent), 0, 0, hl.Limit, hl.PercentIntervals);
        }

        /// <summary>
        /// The result depends on the settings' nominal voltage, nominal frequency and isolation
        /// flag, plus the instrument family. The order of the Add calls below is the order of
        /// criteria in the returned provider.
        /// </summary>
        public IPQCriteriaProvider GetDefault(AnalysisSettings settings, PQDataSingleRecord rec)
        {
            var criteriaList = new List<PQCriteria>();
            AddVoltageDeviationCriteria(criteriaList);
            AddFrequencyCriteria(settings, criteriaList);
            AddTHDCriteria(settings, criteriaList);
            AddHarmonicsCriteria(settings, criteriaList);
            AddInterHarmonicsCriteria(criteriaList);
            AddUnsymmetryCriteria(criteriaList);
            AddFlickerCriteria(criteriaList);
            AddEventsCriteria(criteriaList);
            return new ListCriteriaProvider(PQStandard.GOST_P_54149_2010, settings, criteriaList);
        }

        private static void AddEventsCriteria(List<PQCriteria> criteriaList)
        {
            // Only one event criterion is added, and it is tagged EventType.Swell. Dips and
            // interruptions get no criterion here; they appear only through the two event-class
            // methods.
            criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.Events, PhaseType.Undefined ), UnitInfo.Empty, EventType.Swell, 0, 0, 30, 100));
        }

        private void AddFlickerCriteria(List<PQCriteria> criteriaList)
        {
            // Long-term flicker is limited to 1 and short-term flicker to 1.38, both over 100% of
            // intervals. The short-term row reuses the interval type resolved for FlickerPLT.
            criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.FlickerPLT, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.FlickerPLT)), UnitInfo.Empty, 0, 0, 1, 100.0));
            criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.FlickerPST, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.FlickerPLT)), UnitInfo.Empty, 0, 0, 1.38, 100.0));
        }

        /// <summary>
        /// Unbalance limits are 2% over 95% of intervals and 4% over 100%, for both the negative
        /// and the zero sequence, on the unsymmetry quantities the records carry; the PowerPV
        /// family takes them from its average series.
        /// </summary>
        private void AddUnsymmetryCriteria(List<PQCriteria> criteriaList)
        {
            // PowerPV rows resolve their interval type from the sequence-ratio quantities, which
            // the PowerPV mapping lists as RmsAvg. Other families resolve the 95% rows from
            // VoltageUnsymmetryNegative and the 100% rows from VoltageUnsymmetry.
            if (this._instrumentFamily == Family.PowerPV)
            {
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.NegativeSequenceVoltageRatio)), new UnitInfo(Unit.Percent), 0, 0, 2, 95));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.NegativeSequenceVoltageRatio)), new UnitInfo(Unit.Percent), 0, 0, 4, 100));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryZero, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.ZeroSequenceVoltageRatio)), new UnitInfo(Unit.Percent), 0, 0, 2, 95));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryZero, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.ZeroSequenceVoltageRatio)), new UnitInfo(Unit.Percent), 0, 0, 4, 100));
            }
            else
            {
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageUnsymmetryNegative)), new UnitInfo(Unit.Percent), 0, 0, 2, 95));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageUnsymmetry)), new UnitInfo(Unit.Percent), 0, 0, 4, 100));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryZero, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageUnsymmetryNegative)), new UnitInfo(Unit.Percent), 0, 0, 2, 95));
                criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageUnsymmetryZero, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageUnsymmetry)), new UnitInfo(Unit.Percent), 0, 0, 4, 100));
            }
        }

        private void AddInterHarmonicsCriteria(List<PQCriteria> criteriaList)
        {
            criteriaList.AddRange(GetDefaultInterHarmonicCriteria());
        }

        private void AddHarmonicsCriteria(AnalysisSettings settings, List<PQCriteria> criteriaList)
        {
            criteriaList.AddRange(GetDefaultHarmonicCriteria(settings));
        }

        private void AddTHDCriteria(AnalysisSettings settings, List<PQCriteria> criteriaList)
        {
            criteriaList.AddRange(GetDefaultTHDCriteria(settings));
        }

        /// <summary>
        /// Limits are offsets above and below the nominal frequency: 0.2 Hz over 95% of intervals
        /// and 0.4 Hz over all intervals. Isolated systems widen these to 1 Hz and 5 Hz. At 50 Hz
        /// nominal, the normal 95% band is therefore 49.8 to 50.2 Hz.
        /// </summary>
        private void AddFrequencyCriteria(AnalysisSettings settings, List<PQCriteria> criteriaList)
        {
            double nominalFrequency = settings.NominalFrequency;
            double poorLimit = 0.2;
            double failLimit = 0.4;
            if (settings.IsFrequencyIsolated)
            {
                poorLimit = 1;
                failLimit = 5;
            }
            criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Frequency)), new UnitInfo(Unit.Hertz), nominalFrequency, -poorLimit, poorLimit, 95));
            criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Frequency)), new UnitInfo(Unit.Hertz), nominalFrequency, -failLimit, failLimit, 100));
        }

        private void AddVoltageDeviationCriteria(List<PQCriteria> criteriaList)
        {
            // Positive and negative deviation are separate quantities. Each is limited to 10% over
            // all intervals and uses RmsAvg whatever the instrument family.
            criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltagePositiveDeviationPerc, PhaseType.Undefined, 0, IntervalType.RmsAvg), new UnitInfo(Unit.Percent), 0, 0, 10, 100));
            criteriaList.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageNegativeDeviationPerc, PhaseType.Undefined, 0, IntervalType.RmsAvg), new UnitInfo(Unit.Percent), 0, 0, 10, 100));
        }

        /// <summary> Returns an enumerable of harmonic limits </summary>
        private static IEnumerable<HarmData> GetHarmonicLimits()
        {
            // Yields every harmonic order from 2 to 40 exactly once, but not in order: the tabled
            // odd orders, then 27, 33 and 39, then the tabled even orders, then 14 to 40. Callers
            // sort the result by HarmNo.
            foreach (var h in OddHarmonicsNotMult3)
                yield return h;
            foreach (var h in OddHarmonicsMult3)
                yield return h;
            // h takes the values 27, 33 and 39, the odd multiples of 3 up to 40 that are not in
            // OddHarmonicsMult3. Each gets 0.2 in every voltage group.
            for (var h = 27; h <= 40; h += 6)
                yield return new HarmData(h, 0.2, 0.2, 0.2, 0.2);
            foreach (var h in EvenHarmonics)
                yield return h;
            // Continues the even orders after the table's last entry, 12, giving 14 to 40 at 0.2
            // in every group.
            for (var h = 14; h <= 40; h += 2)
                yield return new HarmData(h, 0.2, 0.2, 0.2, 0.2);
        }

        /// <summary>
        /// Returns the index of the first bound the voltage is strictly below. For example, 230 V
        /// gives 0, exactly 1000 V gives 1, 10000 V gives 1, and 110000 V or more gives 3. The
        /// result indexes both HarmData.Limits and the two THD arrays.
        /// </summary>
        private static int GetVoltageRangeGroup(double nominalVoltageInVolts)
        {
            for (var i = 0; i < VoltageUpperRanges.Length; i++)
            {
                if (nominalVoltageInVolts < VoltageUpperRanges[i])
                {
                    return i;
                }
            }
            return VoltageUpperRanges.Length;
        }

        /// <summary>
        /// Returns enumerable of inter-harmonic limits
        /// </summary>
        private static IEnumerable<HarmLimit> GetInterHarmonicLimits()
        {
            // Every harmonic order from 2 to 40 gets an interharmonic limit of 0 applied to 100%
            // of intervals, in ascending order.
            foreach (var h in GetHarmonicLimits().OrderBy(i => i.HarmNo))
                yield return new HarmLimit(h.HarmNo, 0, 100); 
        }

        private static IEnumerable<HarmLimit> GetHarmonicLimits(double nominalVoltage)
        {
            var voltageGroup = GetVoltageRangeGroup(nominalVoltage);
            foreach (var h in GetHarmonicLimits().OrderBy(i => i.HarmNo))
            {
                // Example at 230 V (group 0): order 5 yields 6% at 95% and 9% at 100%, and order 3
                // yields 5% and 7.5%.
                yield return new HarmLimit(h.HarmNo, h.Limits[voltageGroup], 95);
                yield return new HarmLimit(h.HarmNo, h.Limits[voltageGroup]*1.5, 100);
            }
        }

        /// <summary>
        /// Returns an enumerable of THD criteria 
        /// </summary>
        private IEnumerable<HarmLimit> GetTHDLimits(double nominalVoltage)
        {
            // Example at 10 kV (group 1): this yields 5% over 95% of intervals and 8% over 100%.
            var voltageGroup = GetVoltageRangeGroup(nominalVoltage);
            yield return new HarmLimit(0, Thd95Percent[voltageGroup], 95);
            yield return new HarmLimit(0, Thd100Percent[voltageGroup], 100);
        }

        /// <summary>
        /// Returns enumerable of criteria of classes event duration
        /// </summary>
        public IEnumerable<Range<int>> GetEventDurationClassesInMs(EventType type)
        {
            // Dips and swells share the same duration classes. Any type other than dip, swell or
            // interruption throws NotImplementedException.
            switch (type)
            {
                case EventType.Dip:
                case EventType.Swell:
                    return EventSwellDurationClasses;
                case EventType.Interruption:
                    return EventInterruptionDurationClasses;
                default:
                    throw new NotImplementedException("Event type: " + type);
            }
        }

        /// <summary>
        /// Returns enumerable of criteria of classes of event residual voltage
        /// </summary>
        public IEnumerable<Range<int>> GetEventResidualVoltageClassesInPercent(EventType type)
        {
            // Each event type gets its own residual-voltage classes: dip classes come from an
            // instance field, swell classes are static. All are ReadOnlyCollection wrappers, so
            // callers cannot change the ranges through the returned collection. Other event types
            // throw.
            switch (type)
            {
                case EventType.Dip:
                    return _eventDipResidualVoltageClasses;
                case EventType.Swell:
                    return EventSwellResidualVoltageClasses;
                case EventType.Interruption:
                    return _eventInterruptionResidualVoltageClasses;
                default:
                    throw new NotImplementedException("Event type: " + type);
            }
        }   
    }
}
