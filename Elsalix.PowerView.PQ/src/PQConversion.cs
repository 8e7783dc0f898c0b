/*
 * Derives the properties of a quantity from the text of its QuantityType name, and converts unit
 * prefixes to and from powers of ten. Most lookups test substrings of the enum name in a fixed
 * order, and the first matching rule wins, so reordering the tests changes results. The only state
 * is a thread-safe cache of base types, filled on the first request for each type. The priority
 * methods turn these lookups into sort keys.
 */
namespace Elsalix.PowerView.PQ
{
    using System;
    using System.Collections.Concurrent;

    /// <summary>
    /// Maps quantity types to their unit, category, sign and qualifier, and unit prefixes to
    /// ratios. The quantity rules follow the QuantityType names: a sign is the trailing
    /// Positive/Negative of a power, energy or factor, a qualifier the Inductive/Capacitive part.
    /// </summary>
    public static class PQConversion
    {
        /// <summary>
        /// Caches each type's base type. ConcurrentDictionary.GetOrAdd may run the factory more
        /// than once for the same key under concurrent calls. That is harmless here, because the
        /// factory always gives the same result for a type.
        /// </summary>
        private static readonly ConcurrentDictionary<QuantityType, QuantityType> BaseTypes = new ConcurrentDictionary<QuantityType, QuantityType>();

        #region Unit prefixes

        /// <summary>
        /// Gives the SI exponent of each prefix. Any prefix not listed, None included, counts as
        /// exponent 0.
        /// </summary>
        private static int GetExponent(UnitPrefix unitPrefix)
        {
            switch (unitPrefix)
            {
                case UnitPrefix.Yocto: return -24;
                case UnitPrefix.Zepto: return -21;
                case UnitPrefix.Atto: return -18;
                case UnitPrefix.Femto: return -15;
                case UnitPrefix.Pico: return -12;
                case UnitPrefix.Nano: return -9;
                case UnitPrefix.Micro: return -6;
                case UnitPrefix.Milli: return -3;
                case UnitPrefix.Centi: return -2;
                case UnitPrefix.Deci: return -1;
                case UnitPrefix.Kilo: return 3;
                case UnitPrefix.Mega: return 6;
                case UnitPrefix.Giga: return 9;
                case UnitPrefix.Tera: return 12;
                case UnitPrefix.Peta: return 15;
                case UnitPrefix.Exa: return 18;
                case UnitPrefix.Zetta: return 21;
                case UnitPrefix.Yotta: return 24;
                default: return 0;
            }
        }

        /// <summary>
        /// The factor of a prefix: Kilo gives 1000, Milli 0.001, None 1.
        /// </summary>
        public static double GetRatioFromUnitPrefix(this UnitPrefix unitPrefix)
        {
            return Math.Pow(10, GetExponent(unitPrefix));
        }

        /// <summary>
        /// The prefix whose factor is the given ratio; a ratio between two prefixes gives the lower
        /// one, and one outside all prefixes gives None.
        /// </summary>
        public static UnitPrefix GetUnitPrefixFromRatio(double ratio)
        {
            // Zero, negative, NaN and infinite ratios have no usable logarithm, so they map to
            // None.
            if (ratio <= 0 || double.IsNaN(ratio) || double.IsInfinity(ratio))
            {
                return UnitPrefix.None;
            }

            // Rounding the logarithm to nine decimals absorbs floating-point error, so a Log10 of
            // 2.9999999999 still counts as 3. Flooring to a multiple of three then picks the
            // prefix at or below the ratio. For 5000, log is 3.699, divided by 3 is 1.23, floor 1,
            // exponent 3, Kilo. For 0.05, log is -1.301, divided by 3 is -0.43, floor -1, exponent
            // -3, Milli. Only multiples of three come out, so Centi and Deci are never returned,
            // and 0.01 gives Milli.
            var exponent = (int)Math.Floor(Math.Round(Math.Log10(ratio), 9) / 3) * 3;
            // The first enum value in declared order whose exponent matches is returned. Exponent
            // 0 therefore gives the first value that GetExponent maps to 0. Exponents beyond ±24,
            // as from a ratio of 1e27, match nothing and give None.
            foreach (UnitPrefix prefix in Enum.GetValues(typeof(UnitPrefix)))
            {
                if (GetExponent(prefix) == exponent)
                {
                    return prefix;
                }
            }

            return UnitPrefix.None;
        }

        #endregion

        #region Quantity types

        /// <summary>
        /// An ordinal substring test on the enum name; the string.Contains calls elsewhere in this
        /// class are ordinal as well.
        /// </summary>
        private static bool Has(QuantityType quantityType, string part) => quantityType.ToString().IndexOf(part, StringComparison.Ordinal) >= 0;

        /// <summary>
        /// Only these names are read for a Positive/Negative sign. In any other name, those words
        /// are neither returned by GetQuantitySign nor stripped by the base-type lookup.
        /// </summary>
        private static bool IsSignable(string name)
        {
            return name.Contains("Power") || name.Contains("Energy") || name.Contains("Factor") || name.Contains("Tangens") || name.Contains("HarmonicPollution");
        }

        public static QuantitySign GetQuantitySign(this QuantityType quantityType)
        {
            var name = quantityType.ToString();
            if (!IsSignable(name))
            {
                return QuantitySign.Unknown;
            }

            // Positive is tested first. A signable name is therefore Positive if it contains that
            // word anywhere, otherwise Negative if it contains Negative, otherwise Unknown.
            if (name.Contains("Positive"))
            {
                return QuantitySign.Positive;
            }

            return name.Contains("Negative") ? QuantitySign.Negative : QuantitySign.Unknown;
        }

        public static Qualifier GetQualifier(QuantityType quantityType)
        {
            // Inductive is tested before Capacitive, the same first-match order as the sign test.
            if (Has(quantityType, "Inductive"))
            {
                return Qualifier.Inductive;
            }

            return Has(quantityType, "Capacitive") ? Qualifier.Capacitive : Qualifier.Unknown;
        }

        /// <summary>
        /// The type without its Inductive/Capacitive qualifier and Positive/Negative sign, when
        /// such a type exists; ReactivePowerInductivePositive gives ReactivePower.
        /// </summary>
        public static QuantityType GetQuantityTypeWithoutQualifierAndSign(this QuantityType quantityType)
        {
            return BaseTypes.GetOrAdd(quantityType, type =>
            {
                var name = type.ToString();
                // Qualifier words are stripped from every name, but sign words only from signable
                // ones. A name containing none of these words parses back to itself.
                var stripped = name.Replace("Inductive", string.Empty).Replace("Capacitive", string.Empty);
                if (IsSignable(name))
                {
                    stripped = stripped.Replace("Positive", string.Empty).Replace("Negative", string.Empty);
                }
                // The vector power factors' base type is named PowerFactorVector.
                if (stripped == "VectorPowerFactor") stripped = "PowerFactorVector";

                // If the stripped name is not an enum member, TryParse fails and the type maps to
                // itself unchanged.
                return Enum.TryParse(stripped, out QuantityType result) ? result : type;
            });
        }

        public static bool IsSingleHarmonic(this QuantityType quantityType)
        {
            return quantityType == QuantityType.VoltageHarmonic || quantityType == QuantityType.CurrentHarmonic;
        }

        public static bool IsSingleInterHarmonic(QuantityType quantityType)
        {
            return quantityType == QuantityType.VoltageInterHarmonic || quantityType == QuantityType.CurrentInterHarmonic;
        }

        public static bool IsHarmonicSupported(QuantityType quantityType) => IsSingleHarmonic(quantityType) || IsSingleInterHarmonic(quantityType);

        public static QuantityType GetHarmonicType(this QuantityType quantityType)
        {
            // Any name that does not start with Voltage maps to the current harmonic type,
            // including quantities that are neither voltage nor current.
            return IsVoltage(quantityType) ? QuantityType.VoltageHarmonic : QuantityType.CurrentHarmonic;
        }

        public static QuantityType GetInterHarmonicType(this QuantityType quantityType)
        {
            return IsVoltage(quantityType) ? QuantityType.VoltageInterHarmonic : QuantityType.CurrentInterHarmonic;
        }

        public static QuantityType GetHarmonicFromInterharmonic(QuantityType quantityType)
        {
            // Every type other than the two interharmonics comes back unchanged.
            return quantityType == QuantityType.VoltageInterHarmonic ? QuantityType.VoltageHarmonic :
                   quantityType == QuantityType.CurrentInterHarmonic ? QuantityType.CurrentHarmonic : quantityType;
        }

        public static bool IsCumulativePeakQuantity(QuantityType quantityType) => Has(quantityType, "SincePeakReset");

        public static bool IsInverterMeasurement(QuantityType quantityType) => Has(quantityType, "Inverter");

        /// <summary>
        /// This is a prefix test, so names that only contain Voltage further in, such as the
        /// DeltaVoltage names, are not voltages here.
        /// </summary>
        private static bool IsVoltage(QuantityType quantityType) => quantityType.ToString().StartsWith("Voltage", StringComparison.Ordinal);

        /// <summary>
        /// Whether the quantity can be measured between two lines: the voltage quantities.
        /// </summary>
        public static bool CanBeLine(QuantityType quantityType) => IsVoltage(quantityType) && !Has(quantityType, "Unsymmetry") && !Has(quantityType, "Symmetry");

        public static QuantityCategory GetQuantityCategory(QuantityType quantityType)
        {
            var name = quantityType.ToString();
            // The first hit wins. Inverter names go to Inverter even when they mention Power.
            // Unsymmetry is checked before Symmetry, and InterHarmonic before Harmonic, because
            // the later word is contained in the earlier one. HarmonicPollution lands in
            // Harmonics, not Power. Energy precedes Factor and Power, and Factor precedes Power,
            // so a power factor name is PowerFactor.
            if (name.StartsWith("Inverter", StringComparison.Ordinal)) return QuantityCategory.Inverter;
            if (name.Contains("Flicker")) return QuantityCategory.Flicker;
            if (name.Contains("Unsymmetry") || name.Contains("Unbalance") || name.Contains("SequenceVoltageRatio") || name.Contains("SequenceCurrentRatio")) return QuantityCategory.Unsymmetry;
            if (name.Contains("Symmetry") || name.Contains("Sequence")) return QuantityCategory.Symmetry;
            if (name.Contains("InterHarmonic")) return QuantityCategory.InterHarmonics;
            if (name.Contains("Harmonic") || name.Contains("THD") || name.Contains("TDD") || name.Contains("KFactor") || name.Contains("HarmonicDistortion")) return QuantityCategory.Harmonics;
            if (name.Contains("Energy")) return QuantityCategory.Energy;
            if (name.Contains("Factor") || name.Contains("Tangens")) return QuantityCategory.PowerFactor;
            if (name.Contains("Power")) return QuantityCategory.Power;
            if (name.StartsWith("Frequency", StringComparison.Ordinal)) return QuantityCategory.Frequency;
            if (name.StartsWith("Signal", StringComparison.Ordinal)) return QuantityCategory.Signaling;
            if (name.StartsWith("Voltage", StringComparison.Ordinal) || name.Contains("DeltaVoltage")) return QuantityCategory.Voltage;
            if (name.StartsWith("Current", StringComparison.Ordinal) || name == "ZeroCurrent") return QuantityCategory.Current;
            // Any name no earlier rule matched, other than None and Unknown, is a system quantity;
            // DateTime and Temperature are examples.
            if (quantityType == QuantityType.None || quantityType == QuantityType.Unknown) return QuantityCategory.Unknown;
            return QuantityCategory.SystemQuantity;
        }

        /// <summary>
        /// The unit a quantity is recorded in when the instrument names none.
        /// </summary>
        public static Unit GetDefaultUnit(QuantityType quantityType)
        {
            var name = quantityType.ToString();
            // Explicitly listed types are settled before any name rule runs, so BatteryVoltage is
            // Volts whatever the rules below would say.
            switch (quantityType)
            {
                case QuantityType.DateTime: return Unit.UTCDateTime;
                case QuantityType.Capacitance: return Unit.Farad;
                case QuantityType.Temperature:
                case QuantityType.BatteryTemperature: return Unit.Celsius;
                case QuantityType.BatteryVoltage: return Unit.Volts;
                case QuantityType.ZeroCurrent: return Unit.Amps;
                // The PQ100/PQ110 channel quantities (Instrument PQ100Constants) are named by their symbols.
                case QuantityType.Urms1: case QuantityType.Urms12: case QuantityType.LLurms: case QuantityType.ULL12: case QuantityType.U12: return Unit.Volts;
                case QuantityType.Irms1: case QuantityType.Irms12: case QuantityType.Iactive1: return Unit.Amps;
                case QuantityType.Passive1: case QuantityType.Pactive: case QuantityType.PIactive1: return Unit.Watts;
                case QuantityType.Preactive: return Unit.VoltAmpsReactive;
                case QuantityType.Papparent: return Unit.VoltAmps;
                case QuantityType.Thd: case QuantityType.UDev_PLAB: case QuantityType.U12Dev: case QuantityType.U12Dev_PLAB: case QuantityType.I12Dev_PLAB: return Unit.Percent;
                case QuantityType.Dphi: return Unit.Degrees;
            }

            // The percent rules run before the Factor rule. So InverterRippleFactor, matched by
            // its exact name, is Percent, while other Factor names fall to None below. These rules
            // also precede Voltage and Current, so unsymmetry and sequence-ratio quantities are
            // Percent rather than Volts or Amps.
            if (name.Contains("THD") || name.Contains("TDD") || name.Contains("Perc") || name.Contains("Unsymmetry") || name.Contains("Unbalance") ||
                name.Contains("SequenceVoltageRatio") || name.Contains("SequenceCurrentRatio") || name.Contains("PartialWeightedHarmonicDistortion") ||
                name == "InverterEfficiency" || name == "InverterRippleFactor" || name == "LoadUnbalance" || name.StartsWith("FundamentalTotalLoadUnbalance", StringComparison.Ordinal))
            {
                return Unit.Percent;
            }

            if (name.Contains("Factor") || name.Contains("Tangens") || name.Contains("Flicker") || name.Contains("Flag") || name.Contains("Events") || name.Contains("Alarms"))
            {
                return Unit.None;
            }

            if (name.StartsWith("Frequency", StringComparison.Ordinal)) return Unit.Hertz;
            // The reactive and apparent energy tests come before plain Energy, and Energy comes
            // before Reactive and Power. So ReactiveEnergy gives VArHours rather than
            // VoltAmpsReactive, and any other energy name gives WattHours.
            if (name.Contains("ReactiveEnergy")) return Unit.VArHours;
            if (name.Contains("ApparentEnergy")) return Unit.VAHours;
            if (name.Contains("Energy")) return Unit.WattHours;
            if (name.Contains("Reactive") || name.Contains("DistortionReactivePower") || name.Contains("HarmonicPollution")) return Unit.VoltAmpsReactive;
            if (name.Contains("Apparent")) return Unit.VoltAmps;
            if (name.Contains("Power")) return Unit.Watts;
            if (name.Contains("Voltage")) return Unit.Volts;
            if (name.Contains("Current")) return Unit.Amps;
            return Unit.None;
        }

        /// <summary>
        /// Alarms on harmonics are set in percent, others in the quantity's unit.
        /// </summary>
        public static Unit GetDefaultAlarmUnit(QuantityType quantityType)
        {
            // Only the single voltage and current harmonic and interharmonic types get Percent;
            // THD and other harmonic-category names keep their default unit.
            return IsHarmonicSupported(quantityType) ? Unit.Percent : GetDefaultUnit(quantityType);
        }

        /// <summary>
        /// Sort order of quantities: the enum order of their base type.
        /// </summary>
        public static int GetPriority(this QuantityType quantityType) => (int)GetQuantityTypeWithoutQualifierAndSign(quantityType);

        /// <summary>
        /// Sort order of interval kinds: the position of their lowest bit.
        /// </summary>
        public static int GetPriority(this IntervalType intervalType)
        {
            // Counts the trailing zero bits. A value of 8 (binary 1000) gives 3, and a combination
            // such as 12 (binary 1100) gives 2. A value of 0 gives 0, the same as 1, because the
            // loop stops on zero.
            long bits = (long)intervalType;
            int priority = 0;
            while (bits != 0 && (bits & 1) == 0)
            {
                bits >>= 1;
                priority++;
            }

            return priority;
        }

        /// <summary>
        /// Sort order of phase types: phases, then lines, neutral and totals.
        /// </summary>
        public static int GetPriorityFromPhaseType(PhaseType phaseType)
        {
            switch (phaseType)
            {
                case PhaseType.Phase: return 1;
                case PhaseType.Line: return 2;
                case PhaseType.Neutral: return 3;
                case PhaseType.Totals: return 4;
                // Any other phase type sorts after totals.
                default: return 5;
            }
        }

        /// <summary>
        /// Three-wire systems measure between lines, others between phase and neutral.
        /// </summary>
        public static PhaseType GetPhaseType(this WiringConfiguration wiringConfiguration)
        {
            // Every configuration except ThreeWire gives Phase.
            return wiringConfiguration == WiringConfiguration.ThreeWire ? PhaseType.Line : PhaseType.Phase;
        }

        public static EnergyDirection GetEnergyDirection(QuantityType quantityType, Family family)
        {
            // A new EnergyDirectionProvider is built for the family on every call; nothing is
            // cached between calls.
            return new EnergyDirectionProvider(family).GetEnergyDirection(quantityType);
        }

        #endregion
    }
}
