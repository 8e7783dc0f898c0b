using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Elsalix.PowerView.PQ
{
    /// <summary>
    /// Units prefix information.
    /// </summary>
    public class UnitPrefixInfo
    {
        private readonly UnitPrefix _unitPrefix;
        private readonly double _ratio;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitPrefixInfo"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <param name="limitToMilli">If set to <c>true</c>, the prefix is not smaller than milli.</param>
        public UnitPrefixInfo(double value, double tolerance = 2.0, bool limitToMilli = true)
        {
            // The tolerance lowers the value before the prefix is chosen, so a prefix is only used
            // once the value reaches the tolerance times its thousand. With tolerance 2: 1500
            // gives 1 (no prefix), while 2500 gives 1000 (kilo).
            _ratio = GetThousandsWithTolerance( value, tolerance );
            // Stops at milli, so tiny values never get micro or smaller.
            if (limitToMilli && Ratio < 0.001)
            {
                _ratio = 0.001;
            }
            _unitPrefix = PQConversion.GetUnitPrefixFromRatio(Ratio);
            // The stored ratio is turned into the divisor's inverse. Kilo's 1000 becomes 0.001,
            // the multiplier to use on base values. A zero ratio is left as is to avoid dividing
            // by zero.
            if (Ratio != 0.0)
            {
                _ratio = 1 / Ratio;
            }
        }

        /// <summary>
        /// Gets the unit prefix.
        /// </summary>
        /// <value>The unit prefix.</value>
        [Description("Indicates the unit prefix.")]
        public UnitPrefix UnitPrefix { [DebuggerStepThrough] get { return _unitPrefix; } }

        /// <summary>
        /// Gets the ratio.
        /// </summary>
        /// <value>The ratio.</value>
        [Description("Indicates the ratio.")]
        public double Ratio { [DebuggerStepThrough] get { return _ratio; } }

        /// <summary>
        /// Determines whether the unit prefix can be calculated for specified unit
        /// </summary>
        /// <param name="defaultUnit">The default unit.</param>
        public static bool CanCalculateUnitPrefix(Unit defaultUnit)
        {
            // Only "no unit" and percent are refused here. Unit.Unknown passes this check, unlike
            // the filters in UnitPrefixCalculator.
            return defaultUnit != default(Unit) && !(defaultUnit == Unit.Percent);
        }

        /// <summary>
        /// Gets the tolerance for thousands range.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <param name="tolerance">The tolerance.</param>
        private static double GetThousandsWithTolerance(double number, double tolerance)
        {
            // Zero, negative and NaN values all give ratio 1, which means no prefix.
            if (number > 0)
            {
                return Math.Pow(1000, Math.Floor(Math.Floor(Math.Log10(number / tolerance))/3));
            }

            return 1;
        }
    }
}
