/*
 * A group that accepts a node in one of two ways. If the node's quantity type, stripped of
 * qualifier and sign, is in its list, it takes the node directly as a leaf. Otherwise it defers to
 * the base group and its sub-groups. CanAcceptNode and AddToGroup share the same leaf test, so a
 * leaf match always wins and the node is added here with AddNode, never handed to a sub-group. The
 * name and icon are fixed at construction.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public abstract class MultipleGroupOrQuantityLeafGroup : MultipleGroupNodeGroup
    {
        private readonly List<QuantityType> _quantityTypes = new List<QuantityType>();
        private readonly string _name;
        private readonly Bitmap _icon;

        public MultipleGroupOrQuantityLeafGroup(List<DataNode> groupSubNodes, string name, Bitmap icon, params QuantityType[] quantityTypes)
            : base(groupSubNodes)
        {
            _quantityTypes.AddRange(quantityTypes);
            _name = name;
            _icon = icon;
        }

        public MultipleGroupOrQuantityLeafGroup(List<DataNode> groupSubNodes, string name, params QuantityType[] quantityTypes)
            : base(groupSubNodes)
        {
            _quantityTypes.AddRange(quantityTypes);
            _name = name;
            // At least one quantity type is required. With none, _quantityTypes[0] throws an
            // ArgumentOutOfRangeException.
            _icon = Localization.GetSmallIconByQuantity(this, _quantityTypes[0]);
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            if (CanAcceptAsLeaf(dataNode))
            {
                return true;
            }
            else
            {
                return base.CanAcceptNode(dataNode);
            }
        }

        private bool CanAcceptAsLeaf(DataNode dataNode)
        {
            // Qualified or signed variants of a listed type also match, because the lookup is done
            // on the stripped type.
            return _quantityTypes.Contains(PQConversion.GetQuantityTypeWithoutQualifierAndSign(dataNode.QuantityType));
        }

        public override void AddToGroup(DataNode dataNode)
        {
            if (CanAcceptAsLeaf(dataNode))
            {
                AddNode(dataNode);
            }
            else
            {
                base.AddToGroup(dataNode);
            }
        }

        public override string GroupName
        {
            get { return _name; }
        }

        public override Bitmap GroupIcon
        {
            get { return _icon; }
        }
    }
}
