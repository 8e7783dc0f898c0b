using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Rows
{
    /// <summary>
    /// A value of a measurement with the index of its interval and the measurement's quantity and
    /// unit, so that it can be ranked among the values of other measurements.
    /// </summary>
    public class IndexedValueItem
    {
        public IndexedValueItem(float value, int originalIndex, QuantityInfo quantityInfo, UnitInfo unitInfo)
        {
            Value = value;
            OriginalIndex = originalIndex;
            QuantityInfo = quantityInfo;
            UnitInfo = unitInfo;
        }

        public float Value { get; }

        public int OriginalIndex { get; }

        public QuantityInfo QuantityInfo { get; }

        public UnitInfo UnitInfo { get; }
    }
}
