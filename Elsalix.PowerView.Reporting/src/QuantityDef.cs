/*
 * Describes one measured quantity as a comparable key: FromQuantityInfo builds it from a
 * QuantityInfo, and Equals, MatchesExceptPhase and GetHashCode let quantities be looked up or
 * paired. A PhaseType of Undefined on either side matches any phase type, and SignalingNumber
 * counts only when the type is Voltage.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting
{
    internal class QuantityDef : IEquatable<QuantityDef>
    {
        public int PercentIntervals { get; set; }
        public QuantityType QuantityType { get; set; }
        public PhaseType PhaseType { get; set; }
        public int PhaseNo { get; set; }
        public int HarmNo { get; set; }
        public int SignalingNumber { get; set; }

        public static QuantityDef FromQuantityInfo(QuantityInfo info, double percentIntervals)
        {
            // Signaling voltages are folded into Voltage, so they differ from plain voltages only
            // by SignalingNumber.
            var qt = info.QuantityType;
            if (qt == QuantityType.SignalingVoltage)
                qt = QuantityType.Voltage;
            // The int cast drops the fraction, so 99.9 percent becomes 99.
            return new QuantityDef()
                   {
                       PercentIntervals = (int)percentIntervals,
                       QuantityType = qt,
                       PhaseType = info.PhaseType,
                       PhaseNo = info.PhaseNumber,
                       HarmNo = info.HarmonicNumber,
                       SignalingNumber = info.AdditionalInfo.Coalesce(i => i.SignalingIndex, 0),
                   };
        }

        /// <summary>
        /// Same test as Equals without PhaseNo, so L1 and L3 of one quantity match here but not in
        /// Equals.
        /// </summary>
        public bool MatchesExceptPhase(QuantityDef other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            return QuantityType == other.QuantityType
                   && HarmNo == other.HarmNo
                   && PercentIntervals == other.PercentIntervals
                   && (PhaseType == other.PhaseType || PhaseType == PhaseType.Undefined || other.PhaseType == PhaseType.Undefined)
                   && (QuantityType != QuantityType.Voltage || SignalingNumber == other.SignalingNumber);
        }

        public bool Equals(QuantityDef other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;

            return QuantityType == other.QuantityType
                   && PhaseNo == other.PhaseNo
                   && HarmNo == other.HarmNo
                   && PercentIntervals == other.PercentIntervals
                   && (PhaseType == other.PhaseType || PhaseType == PhaseType.Undefined || other.PhaseType == PhaseType.Undefined)
                   && (QuantityType != QuantityType.Voltage || SignalingNumber == other.SignalingNumber);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as QuantityDef);
        }

        /// <summary>
        /// PhaseType and SignalingNumber are left out, so defs that are equal through the Undefined
        /// wildcard still hash alike; the seed is 13 * 17 = 221.
        /// </summary>
        public override int GetHashCode()
        {
            return (((unchecked((13 * 17)
                                + (int)QuantityType) * 17
                                + PhaseNo) * 17
                                + HarmNo)  * 17
                                + PercentIntervals);
        }

        /// <summary>
        /// Shows only type, phase number, harmonic and percent, so two defs that differ in
        /// PhaseType or SignalingNumber print the same.
        /// </summary>
        public override string ToString()
        {
            return "[{0} L{1} H{2} P{3}]".FormatWith(QuantityType, PhaseNo, HarmNo, PercentIntervals);
        }
    }
}
