/*
 * Defines IntervalType masks that group interval kinds as min, max, avg, avg-on and harmonic
 * absolute or percent. A value is classified by checking that all its set flags fall inside one
 * mask. GetBasicType runs those checks in a fixed order and returns the first basic kind that
 * fits. The masks are static readonly fields built once from enum members.
 */
namespace Elsalix.PowerView.PQ
{
    public static class IntervalTypeFilters
    {
        public readonly static IntervalType RmsIntervals =
            IntervalType.RmsMin | IntervalType.RmsAvgOn | IntervalType.RmsAvg | IntervalType.RmsMax;

        public readonly static IntervalType AllMinIntervals = IntervalType.RmsMin;

        public readonly static IntervalType AllMaxIntervals =
            IntervalType.RmsMax | IntervalType.HarmMax | IntervalType.HarmMaxPerc | IntervalType.HarmMaxTHDrms |
            IntervalType.HarmPercMaxTHDrms | IntervalType.THDabsMax | IntervalType.THDpercMax;

        public readonly static IntervalType AllAvgIntervals =
            IntervalType.RmsAvg | IntervalType.HarmAvg | IntervalType.THDabsV3Avg | IntervalType.THDpercV3Avg |
            IntervalType.HarmAvgPercPV;

        public readonly static IntervalType AllAvgOnIntervals =
            IntervalType.RmsAvgOn | IntervalType.HarmAvgOn | IntervalType.HarmAvgPerc | IntervalType.THDabsAvg |
            IntervalType.THDpercAvg | IntervalType.Percent | IntervalType.Delta;

        public readonly static IntervalType HarmAbsoluteIntervals =
            IntervalType.HarmAvgOn | IntervalType.HarmMax | IntervalType.HarmMaxTHDrms | IntervalType.HarmAvg |
            IntervalType.THDabsAvg | IntervalType.THDabsMax | IntervalType.THDabsV3Avg;

        public readonly static IntervalType HarmPercentIntervals =
            IntervalType.HarmAvgPerc | IntervalType.HarmMaxPerc | IntervalType.HarmPercMaxTHDrms | IntervalType.THDpercAvg |
            IntervalType.THDpercMax | IntervalType.THDpercV3Avg | IntervalType.HarmAvgPercPV | IntervalType.Percent;

        public readonly static IntervalType AllIntervals =
            AllMinIntervals | AllMaxIntervals | AllAvgIntervals | AllAvgOnIntervals;

        public static bool IsMin(IntervalType intervalType)
        {
            // A subset test: the AND leaves the value unchanged only when every set flag is inside
            // the mask. A value made only of min flags passes, and one that adds any flag outside
            // the mask fails. The != 0 check stops an empty value from passing trivially.
            return (intervalType & AllMinIntervals) == intervalType && intervalType != 0;
        }

        public static bool IsMax(IntervalType intervalType)
        {
            return (intervalType & AllMaxIntervals) == intervalType && intervalType != 0;
        }

        public static bool IsAvgOn(IntervalType intervalType)
        {
            return (intervalType & AllAvgOnIntervals) == intervalType && intervalType != 0;
        }

        /// <summary>
        /// IsAvg, GetBasicType and IsHarmPercentInterval are extension methods, while IsMin, IsMax
        /// and IsAvgOn are called as plain static methods.
        /// </summary>
        public static bool IsAvg(this IntervalType intervalType)
        {
            return (intervalType & AllAvgIntervals) == intervalType && intervalType != 0;
        }

        public static BasicIntervalType GetBasicType(this IntervalType intervalType)
        {
            // Undefined is answered before any mask test.
            if (intervalType == IntervalType.Undefined)
            {
                return BasicIntervalType.None;
            }

            // When a value fits more than one mask the earliest test wins, in the order Avg, Max,
            // Min, AvgOn.
            if (IsAvg(intervalType))
            {
                return BasicIntervalType.Avg;
            }

            if (IsMax(intervalType))
            {
                return BasicIntervalType.Max;
            }

            if (IsMin(intervalType))
            {
                return BasicIntervalType.Min;
            }

            if (IsAvgOn(intervalType))
            {
                return BasicIntervalType.AvgOn;
            }

            // RmsAvgAgg is matched by exact equality, and only after every mask test has failed.
            if (intervalType == IntervalType.RmsAvgAgg)
            {
                return BasicIntervalType.Agr;
            }

            return BasicIntervalType.None;
        }

        /// <summary>
        /// Percent belongs to both this mask and AllAvgOnIntervals, so both classifications can
        /// hold for the same value.
        /// </summary>
        public static bool IsHarmPercentInterval(this IntervalType intervalType)
        {
            return (intervalType & HarmPercentIntervals) == intervalType && intervalType != 0;
        }
    }
}
