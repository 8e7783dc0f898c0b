/*
 * Builds the default criteria set for the CHINESE standard from a record's instrument family and
 * nominal voltage, and maps quantity types to default interval types. GetDefault assembles an
 * ordered list covering frequency, harmonics, unbalance, flicker, voltage deviation, power, power
 * factor and events, and wraps it in a ListCriteriaProvider. Harmonic limits come from two
 * 24-entry tables indexed by harmonic order minus two. Static read-only tables of duration and
 * residual-voltage classes serve dips, swells and interruptions through a type-based lookup and
 * direct accessors that return the same shared instances.
 */
namespace Elsalix.PowerView.PQ
{
    using Elsalix.PowerView.Common;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class ChineseDefaultCriteriaProvider : ICriteriaProvider
    {
        /// <summary>
        /// Builds a new array on each read: 24 voltage harmonic criteria for orders 2 to 25, in
        /// percent, using the family-less interval type. Index i maps to order i + 2, so order 2
        /// takes 2 and order 3 takes 4; even orders get 2 and odd orders 4.
        /// </summary>
        public static PQCriteria[] DefaultHarmonicCriteria
        {
            get
            {
                var channel = new List<PQCriteria>();
                for (int i = 0; i < en50160harmonicsRange.Length; i++)
                {
                    double refWeightedValue = en50160harmonicsRange[i];
                    int order = i + 2;
                    channel.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageHarmonic, PhaseType.Undefined, 0,
                         GetDefaultIntervalType(QuantityType.VoltageHarmonic), order, false), new UnitInfo(Unit.Percent), 0, 0, refWeightedValue, 95));
                }

                return channel.ToArray();
            }
        }

        /// <summary>
        /// Qualifier and sign are stripped first, so the switches list only base types. For
        /// PowerPV, five base types get their own mapping and any other type falls through to the
        /// generic switch, as every type does for other families. Unlisted types return Undefined;
        /// CurrentHarmonic appears only in the PowerPV switch.
        /// </summary>
        public static IntervalType GetDefaultIntervalType(QuantityType quantity, Family instrumentFamily = Family.Unknown)
        {
            var noQualifierQType = PQConversion.GetQuantityTypeWithoutQualifierAndSign(quantity);
            if (instrumentFamily == Family.PowerPV)
            {
                switch (noQualifierQType)
                {
                    case QuantityType.Frequency:
                        return IntervalType.RmsAvgOn;
                    case QuantityType.VoltageHarmonic:
                    case QuantityType.VoltageInterHarmonic:
                        return IntervalType.HarmAvgPercPV;
                    case QuantityType.CurrentHarmonic:
                        return IntervalType.HarmAvg;
                    case QuantityType.Voltage:
                    case QuantityType.Current:
                        return IntervalType.RmsAvg;
                }
            }

            switch (noQualifierQType)
            {
                case QuantityType.Frequency:
                case QuantityType.Voltage:
                case QuantityType.FlickerPLT:
                case QuantityType.ActivePowerPositive:
                case QuantityType.ReactivePower:
                case QuantityType.VoltageUnsymmetry:
                case QuantityType.PowerFactor:
                case QuantityType.VoltageDeviationPerc:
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
        /// Family and nominal voltage come from the record's actual properties. Only the frequency
        /// and harmonic criteria pass the family to GetDefaultIntervalType; the THD, unbalance,
        /// flicker, deviation and power criteria always use the generic mapping.
        /// </summary>
        public IPQCriteriaProvider GetDefault(AnalysisSettings settings, PQDataSingleRecord rec)
        {
            var channel = new List<PQCriteria>();
            var instrumentFamily = rec.PQRecordProperties.ActualInstrumentUsed.Family;
            double voltage = rec.PQRecordProperties.ActualSettingsUsed.NominalVoltage; // get nominal voltage
            channel.Add(new PQCriteria(
                new QuantityInfo(QuantityType.VoltageTHD, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageTHD)),
                new UnitInfo(Unit.Percent), 0, 0, 5, 95));
            // Frequency
            channel.Add(new PQCriteria(
                    quantity: new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Frequency, instrumentFamily)),
                    unit: new UnitInfo(Unit.Hertz),
                    weightedReferenceValue: 50,
                    weightedMinLimit: -2,
                    weightedMaxLimit: 2,
                    weightedNegativeRelativeLimit: 95));

            // Same quantity as the criterion before it. That one allows -2 to +2 around 50 Hz for
            // 95 percent; this one allows -6 to +4 for 100 percent.
            channel.Add(new PQCriteria(
                    quantity: new QuantityInfo(QuantityType.Frequency, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Frequency, instrumentFamily)),
                    unit: new UnitInfo(Unit.Hertz),
                    weightedReferenceValue: 50,
                    weightedMinLimit: -6,
                    weightedMaxLimit: 4,
                    weightedNegativeRelativeLimit: 100));
            // Positive and negative frequency deviation
            channel.Add(new PQCriteria(
                 quantity: new QuantityInfo(QuantityType.FrequencyDeviationPositive, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Frequency, instrumentFamily)),
                 unit: new UnitInfo(Unit.Hertz),
                 weightedReferenceValue: 50,
                 weightedMinLimit: 0,
                 weightedMaxLimit: 0.2,
                 weightedNegativeRelativeLimit: 95));
            // Mirrors the positive deviation criterion with a signed limit: 0 to -0.2 around 50
            // Hz, for 95 percent.
            channel.Add(new PQCriteria(
                 quantity: new QuantityInfo(QuantityType.FrequencyDeviationNegative, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.Frequency, instrumentFamily)),
                 unit: new UnitInfo(Unit.Hertz),
                 weightedReferenceValue: 50,
                 weightedMinLimit: 0,
                 weightedMaxLimit: -0.2,
                 weightedNegativeRelativeLimit: 95));
            // Voltage harmonics
            channel.Add(new PQCriteria(
                new QuantityInfo(QuantityType.VoltageHarmonic, PhaseType.Undefined, 0, IntervalType.HarmAvg, 1, false),
                new UnitInfo(Unit.Volts), 0, 0, 1, 95));
            // Orders 2 to 25 use HarmAvgPercPV for PowerPV and HarmAvgPerc otherwise. The order-1
            // criterion above uses a fixed HarmAvg in volts with value 1.
            for (int i = 0; i < en50160harmonicsRange.Length; i++)
            {
                double refWeightedValue = en50160harmonicsRange[i];
                int order = i + 2;
                channel.Add(new PQCriteria(new QuantityInfo(QuantityType.VoltageHarmonic, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageHarmonic, instrumentFamily), order, false),
                    new UnitInfo(Unit.Percent), 0, 0, refWeightedValue, 95));
            }

            // Current harmonics
            channel.Add(new PQCriteria(new QuantityInfo(QuantityType.CurrentHarmonic, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.CurrentHarmonic, instrumentFamily), 1, false),
                new UnitInfo(Unit.Amps), 0, 0, 1, 95));
            // Same indexing as the voltage table, in amps: order 2 takes 78, order 3 takes 62,
            // order 25 takes 12.
            for (int i = 0; i < en50160CurrentharmonicsRange.Length; i++)
            {
                double refWeightedValue = en50160CurrentharmonicsRange[i];
                int order = i + 2;
                channel.Add(new PQCriteria(new QuantityInfo(QuantityType.CurrentHarmonic, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.CurrentHarmonic, instrumentFamily), order, false),
                    new UnitInfo(Unit.Amps), 0, 0, refWeightedValue, 95));
            }

            // PowerPV uses NegativeSequenceVoltageRatio with a fixed RmsAvg; other families use
            // VoltageUnsymmetryNegative. Both have a limit of 2 percent.
            if (instrumentFamily == Family.PowerPV)
            {
                channel.Add(new PQCriteria(
                    new QuantityInfo(QuantityType.NegativeSequenceVoltageRatio, PhaseType.Undefined, 0, IntervalType.RmsAvg),
                      new UnitInfo(Unit.Percent), 0, 0, 2, 95));
            }
            else
            {
                channel.Add(new PQCriteria(
                        new QuantityInfo(QuantityType.VoltageUnsymmetryNegative, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageUnsymmetryNegative)),
                              new UnitInfo(Unit.Percent), 0, 0, 2, 95));
            }
            // Flicker PLT
            if (voltage <= 110000)
            {
                // Nominal voltage up to and including 110000 gets limit 1, anything above gets
                // 0.8; e.g. 110000 gives 1 and 220000 gives 0.8.
                channel.Add(new PQCriteria(
                        new QuantityInfo(QuantityType.FlickerPLT, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.FlickerPLT)),
                        UnitInfo.Empty, 0, 0, 1, 95));
            }
            else
            {
                channel.Add(new PQCriteria(
                        new QuantityInfo(QuantityType.FlickerPLT, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.FlickerPLT)),
                        UnitInfo.Empty, 0, 0, 0.8, 95));
            }

            // Deviation limits are signed: +7 percent for positive and -10 percent for negative
            // deviation.
            channel.Add(new PQCriteria(
                       new QuantityInfo(QuantityType.VoltagePositiveDeviationPerc, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltagePositiveDeviationPerc)),
                       new UnitInfo(Unit.Percent), 0, 0, 7, 95));
            channel.Add(new PQCriteria(
                      new QuantityInfo(QuantityType.VoltageNegativeDeviationPerc, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.VoltageNegativeDeviationPerc)),
                      new UnitInfo(Unit.Percent), 0, 0, -10, 95));

            // All power and power factor criteria use the generic interval mapping, value 1 and 95
            // percent.
            channel.Add(new PQCriteria(
                new QuantityInfo(QuantityType.ActivePowerPositive, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.ActivePowerPositive)),
                new UnitInfo(Unit.Watts), 0, 0, 1, 95));
            channel.Add(new PQCriteria(
                new QuantityInfo(QuantityType.ReactivePowerInductivePositive, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.ReactivePowerInductivePositive)),
                new UnitInfo(Unit.VoltAmpsReactive), 0, 0, 1, 95));
            channel.Add(new PQCriteria(
                new QuantityInfo(QuantityType.ReactivePowerCapacitivePositive, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.ReactivePowerCapacitivePositive)),
                new UnitInfo(Unit.VoltAmpsReactive), 0, 0, 1, 95));

            channel.Add(new PQCriteria(
                new QuantityInfo(QuantityType.PowerFactorCapacitivePositive, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.PowerFactorCapacitivePositive)),
                new UnitInfo(Unit.None), 0, 0, 1, 95));

            channel.Add(new PQCriteria(
                new QuantityInfo(QuantityType.PowerFactorInductivePositive, PhaseType.Undefined, 0, GetDefaultIntervalType(QuantityType.PowerFactorInductivePositive)),
                new UnitInfo(Unit.None), 0, 0, 1, 95));
            //  Events
            channel.Add(new PQCriteria(
                    new QuantityInfo(QuantityType.Events, PhaseType.Undefined),
                    UnitInfo.Empty, EventType.Dip, 0, 0, 100, 100));

            // Event criteria carry an EventType instead of an interval type: 100 for dips, 10 each
            // for short and long interruptions, all with 100 as the last argument.
            channel.Add(new PQCriteria(
                    new QuantityInfo(QuantityType.Events, PhaseType.Undefined),
                    UnitInfo.Empty, EventType.ShortInterruption, 0, 0, 10, 100));

            channel.Add(new PQCriteria(
                    new QuantityInfo(QuantityType.Events, PhaseType.Undefined),
                    UnitInfo.Empty, EventType.LongInterruption, 0, 0, 10, 100));

            // The settings argument is passed through unchanged.
            return new ListCriteriaProvider(PQStandard.CHINESE, settings, channel);
        }

        /// <summary>
        /// Matches exact values only; any other value, including a combination of event flags such
        /// as Interruption with ShortInterruption, throws NotImplementedException.
        /// </summary>
        public static ReadOnlyCollection<Range<int>> GetEventDurationClassesInMs(EventType type)
        {
            if (type == EventType.Dip)
            {
                return _eventDipDurationClasses;
            }

            if (type == EventType.Swell)
            {
                return _eventSwellDurationClasses;
            }

            if (type == EventType.Interruption)
            {
                return _eventInterruptionDurationClasses;
            }

            throw new NotImplementedException("Event type: " + type);
        }

        /// <summary>
        /// Same exact-match rule and exception as the duration lookup, returning the
        /// residual-voltage tables instead.
        /// </summary>
        public static ReadOnlyCollection<Range<int>> GetEventResidualVoltageClassesInPercent(EventType type)
        {
            if (type == EventType.Dip)
            {
                return _eventDipResidualVoltageClasses;
            }

            if (type == EventType.Swell)
            {
                return _eventSwellResidualVoltageClasses;
            }

            if (type == EventType.Interruption)
            {
                return _eventInterruptionResidualVoltageClasses;
            }

            throw new NotImplementedException("Event type: " + type);
        }

        /// <summary>
        /// The direct accessors return the same shared instances as the type-based lookups.
        /// </summary>
        public static ReadOnlyCollection<Range<int>> GetEventSwellDurationClassesInMs()
        {
            return _eventSwellDurationClasses;
        }

        public static ReadOnlyCollection<Range<int>> GetEventSwellResidualVoltageClassesInPercent()
        {
            return _eventSwellResidualVoltageClasses;
        }

        public static ReadOnlyCollection<Range<int>> GetEventDipDurationClassesInMs()
        {
            return _eventDipDurationClasses;
        }

        public static ReadOnlyCollection<Range<int>> GetEventDipResidualVoltageClassesInPercent()
        {
            return _eventDipResidualVoltageClasses;
        }

        public static ReadOnlyCollection<Range<int>> GetEventInterruptionDurationClassesInMs()
        {
            return _eventInterruptionDurationClasses;
        }

        public static ReadOnlyCollection<Range<int>> GetEventInterruptionResidualVoltageClassesInPercent()
        {
            return _eventInterruptionResidualVoltageClasses;
        }

        #region private_static_fields
        /// <summary>
        /// 24 entries each; index i belongs to harmonic order i + 2. Both DefaultHarmonicCriteria
        /// and GetDefault read this table.
        /// </summary>
        private static double[] en50160harmonicsRange = new double[] {2, 4, 2, 4, 2, 4, 2, 4, 2, 4, 2, 4, 2, 4, 2, 4, 2, 4,
            2, 4, 2, 4, 2, 4};

        /// <summary>
        /// Current harmonic values in amps, indexed like the voltage table, e.g. order 4 takes 39.
        /// </summary>
        private static double[] en50160CurrentharmonicsRange = new double[] {78, 62, 39, 62, 26, 44, 19, 21, 16, 28, 13, 24,
            11, 12, 9.7, 18, 8.6, 16, 7.8, 8.9, 7.1, 14, 6.5, 12};

        /// <summary>
        /// Durations in ms: three classes from 10 to 60000, with neighbouring classes sharing a
        /// boundary.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> _eventSwellDurationClasses = new ReadOnlyCollection<Range<int>>(new[]
        {
            new Range<int>(10, 500),
            new Range<int>(500, 5000),
            new Range<int>(5000, 60000),
        });

        /// <summary>
        /// Percent of nominal, listed highest first; Int32.MaxValue leaves the top class
        /// open-ended.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> _eventSwellResidualVoltageClasses = new ReadOnlyCollection<Range<int>>(new[]
        {
            new Range<int>(120, Int32.MaxValue),
            new Range<int>(110, 120),
        });

        /// <summary>
        /// Six duration classes in ms, from 10 up to 60000.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> _eventDipDurationClasses = new ReadOnlyCollection<Range<int>>(new[]
        {
            new Range<int>(10,    200),
            new Range<int>(200,    500),
            new Range<int>(500,   1000),
            new Range<int>(1000,   5000),
            new Range<int>(5000,  20000),
            new Range<int>(20000, 60000),
        });

        /// <summary>
        /// Five residual-voltage classes in percent, ordered from 85–95 down to 0–10.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> _eventDipResidualVoltageClasses = new ReadOnlyCollection<Range<int>>(new[]
        {
            new Range<int>(85, 95),
            new Range<int>(70, 85),
            new Range<int>(40, 70),
            new Range<int>(10, 40),
            new Range<int>(0, 10),
        });

        /// <summary>
        /// Split at 2000 ms; the second class is open-ended.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> _eventInterruptionDurationClasses = new ReadOnlyCollection<Range<int>>(new[]
        {
            new Range<int>(0, 2 * 1000),
            new Range<int>(2 * 1000, Int32.MaxValue),
        });

        /// <summary>
        /// A single class covering 0 to 5 percent.
        /// </summary>
        private static readonly ReadOnlyCollection<Range<int>> _eventInterruptionResidualVoltageClasses = new ReadOnlyCollection<Range<int>>(new[]
        {
            new Range<int>(0, 5),
        });
        #endregion
    }
}
