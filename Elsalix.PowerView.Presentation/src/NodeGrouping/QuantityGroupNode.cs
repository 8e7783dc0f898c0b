/*
 * A group for one quantity type whose subgroups receive the nodes. A node passes only if its
 * quantity type, stripped of qualifier and sign, equals that type. The name and icon follow the
 * type.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class QuantityGroupNode : MultipleGroupNodeGroup
    {
        private readonly string _name;
        private readonly Bitmap _icon;
        private readonly List<QuantityType> _quantityTypes = new List<QuantityType>();

        public QuantityGroupNode(QuantityType quantityType, IList<DataNode> dataNodes) : base(dataNodes)
        {
            _quantityTypes.Add(quantityType);
            _name = Localization.GetQuantityType(quantityType);
            _icon = Localization.GetSmallIconIpByQuantity(quantityType);
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // Rejecting here first keeps subgroups from being probed for nodes of other
            // quantities.
            if (!_quantityTypes.Contains(PQConversion.GetQuantityTypeWithoutQualifierAndSign(dataNode.QuantityType))) return false;
            return base.CanAcceptNode(dataNode);
        }

        public sealed override string GroupName => _name;
        public sealed override Bitmap GroupIcon => _icon;
    }
}
