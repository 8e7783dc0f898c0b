/*
 * A leaf group for Temperature alone, with its name and icon taken from that quantity type.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class TemperatureGroup : QuantityLeafGroupNode
    {
        public TemperatureGroup()
            : base(QuantityType.Temperature)
        { }
    }
}
