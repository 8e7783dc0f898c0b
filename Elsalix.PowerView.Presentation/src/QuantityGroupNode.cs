/*
 * A composite group for one quantity type. It first checks the node's quantity type, with
 * qualifier and sign stripped, and then routes the node to the first accepting child, such as a
 * phase leaf.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class QuantityGroupNode : MultipleGroupNodeGroup
    {
        private readonly string _name;
        private readonly Bitmap _icon;
        /// <summary>
        /// Holds exactly one entry, added in the constructor.
        /// </summary>
        private readonly List<QuantityType> _quantityTypes = new List<QuantityType>();

        public QuantityGroupNode(QuantityType quantityType, List<DataNode> dataNodes)
            : base(dataNodes)
        {
            _quantityTypes.Add(quantityType);
            _name = Localization.GetQuantityType(quantityType);
            // Name and icon both derive from the quantity type and are fixed at construction.
            _icon = Localization.GetSmallIconIpByQuantity(quantityType);
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {            
            if (!_quantityTypes.Contains(PQConversion.GetQuantityTypeWithoutQualifierAndSign(dataNode.QuantityType)))
            {
                return false;
            }

            return base.CanAcceptNode(dataNode);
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
