/*
 * Filters data nodes for a quantity leaf group, accepting what the base group accepts except a
 * node whose type code is 175 or Voltage when a filtered item already has that same type.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class FrequencyQuantityLeaf : QuantityLeafGroupNode
    {
        private const int FrequencyQuantityTypeValue = 175;

        public FrequencyQuantityLeaf(string name, params QuantityType[] quantityTypes) 
            : base(name, quantityTypes)
        {
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            bool result = base.CanAcceptNode(dataNode);

            if (result)
            {
                foreach (QuantityInfo filteredItem in this.FilteredItems)
                {
                    // Both the node and the item are cast to int and must equal 175 for a clash.
                    if ((int)dataNode.QuantityType == FrequencyQuantityTypeValue 
                     && (int)filteredItem.QuantityType == FrequencyQuantityTypeValue)
                    {
                        return false;
                    }

                    if (dataNode.QuantityType == QuantityType.Voltage
                     && filteredItem.QuantityType == QuantityType.Voltage)
                    {
                        return false;
                    }
                }
            }

            // Reached when the base refused or nothing clashed; an empty FilteredItems keeps the
            // base result.
            return result;
        }
    }
}
