/*
 * A group that takes a node directly as a leaf when the node's quantity type, stripped of
 * qualifier and sign, is in its own list. Otherwise it hands the node to the first child group
 * that accepts it. The name is fixed at construction, and the icon follows the first quantity
 * type.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public abstract class MultipleGroupOrQuantityLeafGroup : MultipleGroupNodeGroup
    {
        private readonly string _name;
        private readonly Bitmap _icon;
        private readonly List<QuantityType> _quantityTypes = new List<QuantityType>();

        public MultipleGroupOrQuantityLeafGroup(IList<DataNode> groupSubNodes, string name, params QuantityType[] quantityTypes) : base(groupSubNodes)
        {
            _quantityTypes.AddRange(quantityTypes);
            _name = name;
            // At least one quantity type is needed, otherwise indexing the empty list throws.
            _icon = Localization.GetSmallIconByQuantity(_quantityTypes[0]);
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            if (CanAcceptAsLeaf(dataNode)) return true;
            return base.CanAcceptNode(dataNode);
        }

        private bool CanAcceptAsLeaf(DataNode dataNode)
        {
            return _quantityTypes.Contains(PQConversion.GetQuantityTypeWithoutQualifierAndSign(dataNode.QuantityType));
        }

        public override void AddToGroup(DataNode dataNode)
        {
            // The leaf test is repeated here, so a leaf match is added directly and the recorded
            // child destination is not used.
            if (CanAcceptAsLeaf(dataNode))
            {
                AddNode(dataNode);
                return;
            }
            base.AddToGroup(dataNode);
        }

        public sealed override string GroupName
        {
            get
            {
                return _name;
            }
        }

        public override Bitmap GroupIcon
        {
            get
            {
                return _icon;
            }
        }

    }
}
