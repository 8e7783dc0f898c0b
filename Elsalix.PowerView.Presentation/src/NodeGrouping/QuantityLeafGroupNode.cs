/*
 * A leaf group that holds data nodes directly. It accepts a node when the node's quantity type,
 * stripped of qualifier and sign, is in the group's list and no filter entry excludes it. Filter
 * entries are added through AddToFilterList and compared by phase type and quantity type.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;
// ReSharper disable VirtualMemberCallInConstructor

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class QuantityLeafGroupNode : GroupNode
    {
        private readonly string _name;
        private Bitmap _icon;
        private readonly List<QuantityType> _quantityTypes = new List<QuantityType>();
        /// <summary>
        /// Exclusion list: a node that matches an entry in both phase type and stripped quantity
        /// type is rejected, even if its quantity is in the list.
        /// </summary>
        protected readonly List<QuantityInfo> FilteredItems = new List<QuantityInfo>();

        public void AddToFilterList(QuantityInfo quantityInfo)
        {
            FilteredItems.Add(quantityInfo);
        }

        public QuantityLeafGroupNode(QuantityType quantityType)
        {
            _quantityTypes.Add(quantityType);
            _name = Localization.GetQuantityType(quantityType);
        }

        public QuantityLeafGroupNode(string name, Bitmap icon, params QuantityType[] quantityTypes)
        {
            _quantityTypes.AddRange(quantityTypes);
            _name = name;
            _icon = icon;
        }
        public QuantityLeafGroupNode(string name, params QuantityType[] quantityTypes)
        {
            _quantityTypes.AddRange(quantityTypes);
            _name = name;
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // For example, an entry for totals voltage rejects a totals voltage node, while a
            // voltage node of another phase type is still accepted.
            foreach (var quantityInfo in FilteredItems)
            {
                if(dataNode.PhaseType == quantityInfo.PhaseType)
                {
                    if(PQConversion.GetQuantityTypeWithoutQualifierAndSign(dataNode.QuantityType) == quantityInfo.QuantityType)
                    {
                        return false;
                    }
                }
            }
            return _quantityTypes.Contains(PQConversion.GetQuantityTypeWithoutQualifierAndSign(dataNode.QuantityType));
        }

        public override string GroupName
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
                // When no icon was given, it is computed on first use from the first quantity type
                // and cached. An empty quantity list makes the indexer throw.
                return _icon ?? (_icon = Localization.GetSmallIconByQuantity(_quantityTypes[0]));
            }
        }
    }
}
