using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
#if OTHER_VERSION // kept out: NodeGrouping/QuantityGroups/FrequencyQuantityLeaf.cs is the FrequencyQuantityLeaf that is built
    /// <summary>
    /// Leaf that refuses a second PstIndependent or PowerFrequency channel once a filtered entry of
    /// that same type is present.
    /// </summary>
    public class FrequencyQuantityLeaf : QuantityLeafGroupNode
    {
        public FrequencyQuantityLeaf(string name, params QuantityType[] quantityTypes) : base(name, quantityTypes)
        {

        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // The filtered-item check only narrows an accepted result; a node the base rejects
            // stays rejected.
            var retVal = base.CanAcceptNode(dataNode);
            if (retVal)
            {
                foreach (QuantityInfo filteredInfo in FilteredItems)
                {
                    // Compares the raw QuantityType here, unlike the base, which strips qualifier
                    // and sign before comparing.
                    if (dataNode.QuantityType == QuantityType.PstIndependent && filteredInfo.QuantityType == QuantityType.PstIndependent)
                    { return false; }
                    if (dataNode.QuantityType == QuantityType.PowerFrequency && filteredInfo.QuantityType == QuantityType.PowerFrequency)
                    { return false; }
                }
            }
            return retVal;
        }
    }
#endif

    /// <summary>
    /// Groups short-term, long-term and instantaneous flicker channels under the flicker category
    /// name.
    /// </summary>
    public class FlickerGroup : QuantityLeafGroupNode
    {
        public FlickerGroup()
            : base(Localization.GetQuantityCategory(QuantityCategory.Flicker),
                QuantityType.FlickerPST,
                QuantityType.FlickerPLT,
                QuantityType.Pinst)
        { }
    }
}
