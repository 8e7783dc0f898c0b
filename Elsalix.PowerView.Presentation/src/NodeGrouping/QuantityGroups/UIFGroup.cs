/*
 * Assembles the voltage, current and frequency branch of the quantity tree from six children added
 * in a fixed order. The frequency leaf is built and given an extra filter entry before it is
 * inserted as the third child.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class UIFGroup : MultipleGroupNodeGroup
    {
        public UIFGroup()
        {
            // Maximum frequency and, through the filter list, averaged frequency appear under the
            // frequency leaf.
            var frequencyNode = new FrequencyQuantityLeaf(Localization.GetQuantityType(QuantityType.Frequency),QuantityType.Frequency, QuantityType.FrequencyMax);
            // The filter entry is added before AddNode, so the leaf is fully set up when it joins
            // the group. Averaged frequency is passed with PhaseType.Undefined.
            frequencyNode.AddToFilterList(new QuantityInfo(QuantityType.AveragedFrequency, PhaseType.Undefined));
            AddNode(new QuantityLeafGroupNode(QuantityType.Voltage));
            AddNode(new QuantityLeafGroupNode(QuantityType.Current));
            // The frequency leaf is built first but inserted after the voltage and current leaves,
            // which makes it the third child.
            AddNode(frequencyNode);
            AddNode(new QuantityLeafGroupNode(QuantityType.VoltageDeviationPerc));
            AddNode(new QuantityLeafGroupNode(QuantityType.VoltageUnsymmetry));
            AddNode(new QuantityLeafGroupNode(QuantityType.VoltageInterruption)); 
        }

        public override string GroupName
        {
            get
            {
                return Localization.GetGroupName("UIf");
            }
        }

        public override Bitmap GroupIcon
        {
            // The group icon reuses the icon of the voltage quantity.
            get { return Localization.GetSmallIconByQuantity(QuantityType.Voltage); }
        }
    }
}
