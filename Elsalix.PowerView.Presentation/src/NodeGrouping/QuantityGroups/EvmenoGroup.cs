/*
 * Leaf group for EVMENO report data with a localized name. Besides whatever the base leaf group
 * accepts, it also takes averaged frequency and maximum frequency nodes.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class EvmenoGroup : QuantityLeafGroupNode
    {
        public EvmenoGroup() : base(Localization.GetString("EvmenoDataExplorerItem"))
        {
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // The two frequency types are accepted on quantity type alone; every other type falls
            // back to the base rule.
            switch(dataNode.QuantityType)
            {
                case QuantityType.AveragedFrequency:
                case QuantityType.FrequencyMax:
                    return true;
                default:
                    return base.CanAcceptNode(dataNode);
            }
        }

        public override Bitmap GroupIcon
        {
            get { return Localization.GetSmallNodeIcon("IconEvmenoReport"); }
        }
    }
}
