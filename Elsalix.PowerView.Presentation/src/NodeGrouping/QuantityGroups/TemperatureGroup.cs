/*
 * Leaf group that holds only the burden unit temperature quantity.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class TemperatureGroup : QuantityLeafGroupNode
    {
        public TemperatureGroup()
			:base (QuantityType.BurdenUnitTemperature)
        {
        }
    }
}
