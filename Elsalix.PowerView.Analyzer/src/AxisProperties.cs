/*
 * Holds an axis's ID and its minimum and maximum series values. UpdateMinMax widens the range when
 * another axis is merged into this one, and GetUniqueDeepCopy and IsDeepCopyOf copy and check all
 * three values.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Analyzer
{
    public class AxisProperties : IAxisProperties, IUniqueDeepCopy
    {
        public int ActualAxisID { get; set; }
        public double MinimumSeriesValue { get; set; }
        public double MaximumSeriesValue { get; set; }

        public void UpdateMinMax(IAxisProperties properties)
        {
            // Incoming NaN values are skipped, and only a smaller minimum or a larger maximum
            // replaces the current one; e.g. 0..10 merged with -5..8 gives -5..10. A current value
            // of NaN stays NaN, because every comparison with it is false.
            if (!double.IsNaN(properties.MinimumSeriesValue) &&
                properties.MinimumSeriesValue < MinimumSeriesValue)
            {
                MinimumSeriesValue = properties.MinimumSeriesValue;
            }

            if (!double.IsNaN(properties.MaximumSeriesValue) &&
                properties.MaximumSeriesValue > MaximumSeriesValue)
            {
                MaximumSeriesValue = properties.MaximumSeriesValue;
            }
        }

        #region Implementation of IUniqueDeepCopy

        public object GetUniqueDeepCopy()
        {
            var copy = new AxisProperties()
            {
                ActualAxisID = ActualAxisID,
                MinimumSeriesValue = MinimumSeriesValue,
                MaximumSeriesValue = MaximumSeriesValue,
            };

            return copy;
        }

        public bool IsDeepCopyOf(object other)
        {
            var properties = other as AxisProperties;
            // True only for a separate AxisProperties instance with equal values; double.Equals
            // treats two NaNs as equal, unlike ==.
            return properties != null &&
                   !ReferenceEquals(properties, this) &&
                   properties.ActualAxisID == ActualAxisID &&
                   properties.MinimumSeriesValue.Equals(MinimumSeriesValue) &&
                   properties.MaximumSeriesValue.Equals(MaximumSeriesValue);
        }

        #endregion
    }
}
