using System.Drawing;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    /// <summary>
    /// Leaf group that only overrides its icon with the inverter icon.
    /// </summary>
    public class InverterGroup : QuantityLeafGroupNode
    {
        public override Bitmap GroupIcon
        {
            get
            {
                return Localization.GetSmallIconInverter();
            }
        }
    }
}
