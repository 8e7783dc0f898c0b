/*
 * Builds the default EN 50160 set of power-quality criteria for one recording and exposes related
 * event-classification tables. GetDefault reads the instrument family, nominal voltage and nominal
 * frequency from the record. It appends fixed voltage, THD, unbalance, flicker, signalling,
 * tangent and event criteria, and hands the same list to helpers that add frequency, harmonic and
 * interharmonic criteria. Interval types come from GetDefaultIntervalType, where the PowerPV
 * family can override the general mapping. Static read-only range tables hold event duration and
 * residual-voltage classes, handed out by event type through two lookup methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ValuePair =
    System.Collections.Generic.KeyValuePair<int, double>;

namespace Elsalix.PowerView.PQ
{
    using Common;

    public class EN50160DefaultCriteriaProvider : ICriteriaProvider
    {
        public enum VoltageType
        {
            VoltageLow=0,
            VoltageMedium=1,
            VoltageHigh=2,
            One=3
        }

        /// <summary>
        /// Swell duration classes, in milliseconds as GetEventDurationClassesInMs names them; each
        /// range's upper bound equals the next one's lower bound, so the classes run from 10 to
        /// 60000 without gaps.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventSwellDurationClasses =
            new ReadOnlyCollection<Range<int>>(new Range<int>[]
                {
                    new Range<int>(10, 500),
                    new Range<int>(500, 5000),
                    new Range<int>(5000, 60000),
                });

        /// <summary>
        /// Swell residual-voltage classes: the first is open-ended up to int.MaxValue and sits
        /// above the second, so this list runs from highest to lowest.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventSwellResidualVoltageClasses =
            new ReadOnlyCollection<Range<int>>(new Range<int>[]
                {
                    new Range<int>(120, int.MaxValue),
                    new Range<int>(110, 120),
                });

        /// <summary>
        /// Dip duration classes: six adjacent ranges from 10 to 60000, sharing endpoints as in the
        /// swell table.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventDipDurationClasses =
            new ReadOnlyCollection<Range<int>>(new Range<int>[]
                {
                    new Range<int>(10, 200),
                    new Range<int>(200, 500),
                    new Range<int>(500, 1000),
                    new Range<int>(1000, 5000),
                    new Range<int>(5000, 20000),
                    new Range<int>(20000, 60000),
                });

        /// <summary>
        /// Dip residual-voltage classes, ordered from shallowest (85–95) down to 0–10; adjacent
        /// ranges share their boundary value.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventDipResidualVoltageClasses =
            new ReadOnlyCollection<Range<int>>(new Range<int>[]
                {
                    new Range<int>(85, 95),
                    new Range<int>(70, 85),
                    new Range<int>(40, 70),
                    new Range<int>(10, 40),
                    new Range<int>(0, 10)
                });

        /// <summary>
        /// Interruption durations split at three minutes: TimeSpan.FromMinutes(3).TotalMilliseconds
        /// is 180000, which fits in int, so the classes are 0–180000 and 180000–int.MaxValue.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventInterruptionDurationClasses =
            new ReadOnlyCollection<Range<int>>(new Range<int>[]
                {
                    new Range<int>(0, (int)TimeSpan.FromMinutes(3).TotalMilliseconds),
                    new Range<int>((int)TimeSpan.FromMinutes(3).TotalMilliseconds, int.MaxValue)
                });

        /// <summary>
        /// A single residual-voltage class, 0–5, covers every interruption.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> EventInterruptionResidualVoltageClasses =
            new ReadOnlyCollection<Range<int>>(new Range<int>[]
                {
                    new Range<int>(0, 5),
                });

        /// <summary>
        /// Maps a quantity to the interval type its default criterion is evaluated on. The quantity
        /// is first reduced through PQConversion.GetQuantityTypeWithoutQualifierAndSign, so
        /// qualified or signed variants share one mapping. For PowerPV, the first switch returns
        /// for frequency, harmonics, sequence ratios and tangent; any other quantity falls through
        /// to the general switch. Anything matched by neither switch yields Undefined, e.g. Tangens
        /// for a non-PowerPV family.
        /// </summary>
        public static IntervalType GetDefaultIntervalType(QuantityType quantity, Family instrumentFamily = Family.Unknown)
        {
            QuantityType qt = PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantity);

            // PP instruments
            if (instrumentFamily == Family.PowerPV)
            {
                switch (qt)
                {
                    case QuantityType.Frequency:
                        return IntervalType.RmsAvgOn;

                    case QuantityType.VoltageHarmonic:
                    case QuantityType.VoltageInterHarmonic:
                        return IntervalType.HarmAvgPercPV;

                    case QuantityType.NegativeSequenceVoltageRatio:
                    case QuantityType.ZeroSequenceVoltageRatio:
                        return IntervalType.RmsAvg;

                    case QuantityType.Tangens:
                        return IntervalType.RmsAvgOn;
                }
            }

            switch (qt)
            {
                case QuantityType.Frequency:
                case QuantityType.Voltage:
                case QuantityType.FlickerPLT:
                case QuantityType.VoltageUnsymmetry:
                    return IntervalType.RmsAvg;
                    
                case QuantityType.VoltageTHD:
                    return IntervalType.THDpercAvg;

                case QuantityType.VoltageHarmonic:
                case QuantityType.VoltageInterHarmonic:
                    return IntervalType.HarmAvgPerc;
            }

            return IntervalType.Undefined;
        }

        /// <summary>
        /// Limit for a signalling frequency: 0 below 100, a flat 0.09 from 100 up to 500, then
        /// 45/sigFreq falling from 0.09 at 500 to 0.05 at 900, and 0.05 from 900 on. The curve has
        /// no jumps at 500 or 900; for example, 600 gives 45/600 = 0.075.
        /// </summary>
        public static double GetPercentLimitForSignalingFrequency(double sigFreq)
        {
            if (sigFreq < 100)
            {
                return 0;
            }
            if (sigFreq < 500)
            {
                return 0.09;
            }
            if (sigFreq < 900)
            {
                return 45.0 / sigFreq;
            }
            return 0.05;
        }

        /// <summary>
        /// Collects the criteria in a fixed order into one list and wraps it in a
        /// ListCriteriaProvider tagged EN50160 with the given settings. rec must carry
        /// PQRecordProperties with ActualInstrumentUsed and ActualSettingsUsed, since all three
        /// inputs are read from them before any criterion is built.
        /// </summary>
        public IPQCriteriaProvider GetDefault(
            AnalysisSettings settings,
            PQDataSingleRecord rec)
        {
            List<PQCriteria> criteriaList = new List<PQCriteria>();

            Family family = rec.PQRecordProperties.ActualInstrumentUsed.Family;

            // un is the reference for the voltage criteria and also selects the harmonic table; fn
            // is the reference for every frequency criterion.
            double un = rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage;
            double fn = rec.PQRecordProperties.ActualSettingsUsed.NominalFrequency;


            {
                // 95% of 10-min intervals (over 1 week): 0.90*Un<Urms<1.10*Un
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.Voltage, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Voltage)), 
                    new UnitInfo(Unit.Volts), un, -10, 10, 95, "lv", new UnitInfo(Unit.Percent));

                // The reference un with offsets -10/10 and unit Percent expresses the band in the
                // comment above. The "lv" string separates these entries from the "mv" pair below,
                // which share the same quantity and interval type.
                criteriaList.Add(criteria);
            }
            {
                // 100% of 10-min intervals (over 1 week): 0.85*Un<Urms<1.10*Un
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.Voltage, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Voltage)),
                    new UnitInfo(Unit.Volts), un, -15, 10, 100, "lv", new UnitInfo(Unit.Percent));
                criteriaList.Add(criteria);
            }



            {
                // 99% of 10-min intervals (over 1 week): 0.90*Un<Urms<1.10*Un
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.Voltage, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Voltage)),
                    new UnitInfo(Unit.Volts), un, -10, 10, 99, "mv", new UnitInfo(Unit.Percent));
                // Same -10/10 band as the first "lv" entry, but at 99 and tagged "mv".
                criteriaList.Add(criteria);
            }
            {
                // 100% of 10-min intervals (over 1 week): 0.85*Un<Urms<1.15*Un
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.Voltage, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Voltage)),
                    new UnitInfo(Unit.Volts), un, -15, 15, 100, "mv", new UnitInfo(Unit.Percent));
                criteriaList.Add(criteria);
            }

            // 95% of 10-min intervals (over 1 week): THD 8% max
            {
                // Unlike the voltage entries, the reference and lower value here are 0, and no tag
                // or second unit is passed.
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.VoltageTHD, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageTHD)),
                    new UnitInfo(Unit.Percent), 0, 0, 8, 95);

                criteriaList.Add(criteria);
            }

            // Sync entries are added before nonsync ones; both use the same Frequency quantity and
            // are told apart only by their tag string.
            AddFrequencyCriteriaSync(criteriaList, family, fn);
            AddFrequencyCriteriaNonsync(criteriaList, family, fn);

            // Negative sequence component
            // 95% of 10-min intervals (over 1 week): 2.0% max
            if (family == Family.PowerPV)
            {
                // For PowerPV the interval type is set to RmsAvg directly rather than looked up;
                // the other branch looks it up with the default Unknown family. The limit values
                // are identical in both branches.
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Undefined, 0, IntervalType.RmsAvg),
                    new UnitInfo(Unit.Percent), 0, 0, 2, 95);

                criteriaList.Add(criteria);
            }
            else
            {
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageUnsymmetryNegative)),
                    new UnitInfo(Unit.Percent), 0, 0, 2, 95);

                criteriaList.Add(criteria);
            }

            // Harmonic limits depend on un through the voltage type chosen in AddHarmonics;
            // interharmonics take no voltage.
            AddHarmonics(criteriaList, family, un);

            AddInterharmonics(criteriaList, family);

            {
                // Flicker, signalling and tangent entries carry UnitInfo.Empty as the measured
                // unit; signalling adds Percent as a second unit, as the voltage and frequency
                // entries do.
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.FlickerPLT, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.FlickerPLT)), UnitInfo.Empty, 0, 0, 1, 95);
                criteriaList.Add(criteria);
            }
            {
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.Signalling3s, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Signalling3s)),
                    UnitInfo.Empty, 0, 0, 10, 99, new UnitInfo(Unit.Percent));
                criteriaList.Add(criteria);
            }


            {
                // The two tangent entries share the 0.4 value and differ only in percentage, 95
                // and 100. GetDefaultIntervalType is called without a family here, so the PowerPV
                // branch does not apply and Tangens maps to Undefined.
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.Tangens, PhaseType.Totals, 0, GetDefaultIntervalType(QuantityType.Tangens)),
                    UnitInfo.Empty, 0, 0, 0.4, 95);

                criteriaList.Add(criteria);
            }
            {
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.Tangens, PhaseType.Totals, 0, GetDefaultIntervalType(QuantityType.Tangens)),
                    UnitInfo.Empty, 0, 0, 0.4, 100);

                criteriaList.Add(criteria);
            }

            // Event criteria use the QuantityInfo overload without an interval type and pass an
            // EventType. Dips carry 100, and both interruption kinds carry 10, in the slot after
            // the two zeros.
            criteriaList.Add(
                new PQCriteria(
                    new QuantityInfo(QuantityType.Events, PhaseType.Undefined),
                    UnitInfo.Empty, EventType.Dip, 0, 0, 100, 100));
            criteriaList.Add(
                new PQCriteria(
                    new QuantityInfo(QuantityType.Events, PhaseType.Undefined),
                    UnitInfo.Empty, EventType.ShortInterruption, 0, 0, 10, 100));
            criteriaList.Add(
                new PQCriteria(
                    new QuantityInfo(QuantityType.Events, PhaseType.Undefined),
                    UnitInfo.Empty, EventType.LongInterruption, 0, 0, 10, 100));

            return new ListCriteriaProvider(PQStandard.EN50160, settings, criteriaList);
        }

        /// <summary>
        /// Reads the shared interharmonic table and adds one criterion per entry: the key goes into
        /// QuantityInfo and the value into the position the THD limit uses. Interharmonics are
        /// checked at 100, where harmonics use 95.
        /// </summary>
        private static void AddInterharmonics(ICollection<PQCriteria> criteriaList, Family instrumentFamily)
        {
            var ih = EN50160VoltageInterHamonicsCriteriaProvider.GetCriteria();
            foreach (var kvp in ih.En50160HarmonicsRange)
            {
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.VoltageInterHarmonic, PhaseType.Undefined, 0,
                        GetDefaultIntervalType(QuantityType.VoltageInterHarmonic, instrumentFamily), kvp.Key, false),
                    new UnitInfo(Unit.Percent), 0, 0, kvp.Value, 100);
                criteriaList.Add(criteria);
            }
        }

        /// <summary>
        /// Picks the harmonic table by classifying voltage through VoltageCoupling.GetVoltageType,
        /// so un decides which per-order values apply. Each entry becomes one criterion at 95, with
        /// its key passed to QuantityInfo and its value as the limit. The interval type is looked
        /// up with instrumentFamily, so the PowerPV mapping applies to those records.
        /// </summary>
        public void AddHarmonics(ICollection<PQCriteria> criteriaList, Family instrumentFamily, double voltage)
        {
            var cfg = EN50160VoltageHamonicsCriteriaProvider.GetCriteria(new VoltageCoupling().GetVoltageType(voltage));
            foreach (var kvp in cfg.En50160HarmonicsRange)
            {
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.VoltageHarmonic, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageHarmonic, instrumentFamily), kvp.Key, false),
                    new UnitInfo(Unit.Percent), 0, 0, kvp.Value, 95);

                criteriaList.Add(criteria);
            }
        }

        /// <summary>
        /// Adds the nonsync pair: a narrow ±2 band at 95 and a wide ±15 band at 100, both as
        /// percentages of frequency. With frequency 50, ±2% is 49–51 Hz and ±15% is 42.5–57.5 Hz.
        /// </summary>
        private static void AddFrequencyCriteriaNonsync(ICollection<PQCriteria> criteriaList, Family instrumentFamily, double frequency)
        {
            // 95% of 10-sec intervals: fn +/- 2%
            {
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Frequency, instrumentFamily)), 
                    new UnitInfo(Unit.Hertz), frequency, -2, 2, 95, "nonsync", new UnitInfo(Unit.Percent));
                criteriaList.Add(criteria);
            }
             
            // 100% of 10-sec intervals: fn +/- 15%
            {
                PQCriteria criteria = new PQCriteria(
                    new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Frequency, instrumentFamily)), 
                    new UnitInfo(Unit.Hertz), frequency, -15, 15, 100, "nonsync", new UnitInfo(Unit.Percent));
                criteriaList.Add(criteria);
            }
        }

        /// <summary>
        /// Adds the sync pair. The 100 entry is asymmetric, -6/+4, so at 50 the band is 47–52 Hz,
        /// while the 99.5 entry at ±1 gives 49.5–50.5 Hz. Passing instrumentFamily lets PowerPV
        /// records use RmsAvgOn for frequency.
        /// </summary>
        private void AddFrequencyCriteriaSync(ICollection<PQCriteria> criteriaList, Family instrumentFamily, double frequency)
        {
            // 99.5% of 10-sec intervals: fn +/- 1%; 100% of 10-sec intervals: fn +4% / -6%
            {
                PQCriteria criteria = new PQCriteria(new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Frequency, instrumentFamily)), new UnitInfo(Unit.Hertz), frequency, -1,1, 99.5, "sync", new UnitInfo(Unit.Percent));
                criteriaList.Add(criteria);
            }
            {
                PQCriteria criteria = new PQCriteria(new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Frequency, instrumentFamily)), new UnitInfo(Unit.Hertz), frequency, -6, 4, 100, "sync", new UnitInfo(Unit.Percent));
                criteriaList.Add(criteria);
            }
        }

        /// <summary>
        /// Returns the shared read-only duration table for Dip, Swell or Interruption; any other
        /// EventType throws NotImplementedException.
        /// </summary>
        public static IEnumerable<Range<int>> GetEventDurationClassesInMs(EventType type)
        {
            switch (type)
            {
                case EventType.Dip:
                    return EventDipDurationClasses;
                case EventType.Swell:
                    return EventSwellDurationClasses;
                case EventType.Interruption:
                    return EventInterruptionDurationClasses;
                default:
                    throw new NotImplementedException("Event type: " + type);
            }
        }

        /// <summary>
        /// Same dispatch as the duration lookup, over the residual-voltage tables; callers receive
        /// the static read-only collections themselves.
        /// </summary>
        public static IEnumerable<Range<int>> GetEventResidualVoltageClassesInPercent(EventType type)
        {
            switch (type)
            {
                case EventType.Dip:
                    return EventDipResidualVoltageClasses;
                case EventType.Swell:
                    return EventSwellResidualVoltageClasses;
                case EventType.Interruption:
                    return EventInterruptionResidualVoltageClasses;
                default:
                    throw new NotImplementedException("Event type: " + type);
            }
        }
    }
}
