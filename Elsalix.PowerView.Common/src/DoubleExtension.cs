namespace Elsalix.PowerView.Common
{
    public static class DoubleExtension
    {
        /// <summary>
        /// False for NaN and both infinities.
        /// </summary>
        public static bool IsFinite(this double value) => !double.IsNaN(value) && !double.IsInfinity(value);

        public static bool IsFinite(this float value) => !float.IsNaN(value) && !float.IsInfinity(value);
    }
}
