/*
 * A plain data node with the group node type, holding the nodes that no group accepted, under the
 * localized name "Other" with the unknown icon.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class OtherNodesGroupNode : DataNode
    {
        public OtherNodesGroupNode() : base(DataNodeType.Group, Localization.GetGroupName("Other"), null)
        {
        }

        public override Bitmap IconSmall
        {
            get
            {
                return Localization.IconUnknown;
            }
        }
    }
}
