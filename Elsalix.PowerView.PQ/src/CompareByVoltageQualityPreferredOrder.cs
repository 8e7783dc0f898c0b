/*
 * Sorts PQCriteriaResult objects for display through the non-generic IComparer. Compare checks
 * keys in a fixed order: the quantity-type rank from OrderOf, then the event-type rank from
 * NumberOf, then phase number, then percent of intervals, then harmonic number. Each key is used
 * only when all earlier keys tie. Unlisted quantity or event types share the rank 32768, so they
 * sort after every listed one and tie with each other at that level.
 */
using System.Collections;

namespace Elsalix.PowerView.PQ
{
    public class CompareByVoltageQualityPreferredOrder : IComparer
    {
        /// <summary>
        /// Returns the sort order of the specified event type.
        /// Dips come before swells, swells before interruptions, all other event types last.
        /// </summary>
        /// <param name="eType">The event type.</param>
        private int NumberOf(EventType eType)
        {
            // Only the difference between two ranks matters to Compare. EventType values that
            // reach the default branch, such as ShortInterruption or LongInterruption, all get
            // 32768 and tie here, so the phase number decides their order.
            switch (eType)
            {
                case EventType.Dip:
                    return 10;
                case EventType.Swell:
                    return 30;
                case EventType.Interruption:
                    return 50;
                default:
                    return 32768;
            }
        }

        /// <summary>
        /// The public ranks leave gaps between values. Types that share a rank tie and fall through
        /// to the next key: the three Frequency variants share 140, the flicker types share 150,
        /// and the signaling types share 160. For example, Voltage (10) against Current (30) gives
        /// -20, so Voltage sorts first. Ranks stay below 32769, so the subtraction in Compare
        /// cannot overflow.
        /// </summary>
        public static int OrderOf(QuantityType qType)
        {
            switch (qType)
            {
                case QuantityType.Voltage:
                    return 10;
                case QuantityType.VoltagePositiveDeviationPerc:
                    return 11;
                case QuantityType.VoltageNegativeDeviationPerc:
                    return 12;
                case QuantityType.Current:
                    return 30;
                case QuantityType.VoltageTHD:
                    return 40;
                case QuantityType.CurrentTHD:
                    return 60;
                case QuantityType.VoltageUnsymmetryNegative:
                    return 80;
                case QuantityType.VoltageUnsymmetryZero:
                    return 90;
                case QuantityType.CurrentUnsymmetryNegative:
                    return 110;
                case QuantityType.CurrentUnsymmetryZero:
                    return 120;
                case QuantityType.Frequency:
                case QuantityType.Frequency10s:
                case QuantityType.Frequency10sDetailed:
                    return 140;
                case QuantityType.FlickerPST1min:
                case QuantityType.FlickerPST:
                case QuantityType.FlickerPLT:
                    return 150;
                case QuantityType.Signaling:
                case QuantityType.Signaling3sOverLimitCounter:
                    return 160;
                case QuantityType.Events:
                    return 170;
                case QuantityType.MultipleHarmonicsAnalysis:
                    return 180;
                case QuantityType.MultipleInterHarmonicsAnalysis:
                    return 190;
                default:
                    return 32768;
            }
        }

        /// <summary>
        /// Both arguments are cast with "as". An object that is not a PQCriteriaResult becomes
        /// null, and the member access that follows then throws NullReferenceException.
        /// </summary>
        public int Compare(object x, object y)
        {
            var result1 = x as PQCriteriaResult;
            var result2 = y as PQCriteriaResult;
            if (result1.QuantityInfo.QuantityType != result2.QuantityInfo.QuantityType)
            {
                return OrderOf(result1.QuantityInfo.QuantityType) - OrderOf(result2.QuantityInfo.QuantityType);
            }
            if (result1.EventType != result2.EventType)
            {
                return NumberOf(result1.EventType) - NumberOf(result2.EventType);
            }
            if (result1.QuantityInfo.PhaseNumber != result2.QuantityInfo.PhaseNumber)
            {
                return result1.QuantityInfo.PhaseNumber - result2.QuantityInfo.PhaseNumber;
            }
            if (result1.PQCriteria.PercentOfIntervalsToConsider != result2.PQCriteria.PercentOfIntervalsToConsider)
            {
                // The percentages are scaled by ten before truncating to int, so a 0.1 step still
                // gives a nonzero result. For example, 95 against 100 gives 950 - 1000 = -50. A
                // difference below 0.1 truncates to 0 and only decides through the harmonic
                // number.
                return (int)(10*result1.PQCriteria.PercentOfIntervalsToConsider - 10*result2.PQCriteria.PercentOfIntervalsToConsider);
            }
            return result1.QuantityInfo.HarmonicNumber - result2.QuantityInfo.HarmonicNumber;
        }
    }
}
