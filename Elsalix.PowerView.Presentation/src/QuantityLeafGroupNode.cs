/*
 * A group that holds data nodes directly, accepting any node whose quantity type, with qualifier
 * and sign stripped, is in its list. Entries added with AddToFilterList veto nodes that match both
 * their phase type and their quantity type, even when the type is listed. Filters should therefore
 * be added before nodes are offered.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class QuantityLeafGroupNode : GroupNode
    {
        private readonly string _name;
        private Bitmap _icon;
        private readonly List<QuantityType> _quantityTypes = new List<QuantityType>();
        /// <summary>
        /// Filter entries compared in CanAcceptNode; subclasses can read them.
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

        /// <summary>
        /// Filters are checked first. For example, a node with a listed type is still rejected if a
        /// filter entry has its phase type and the same stripped quantity type.
        /// </summary>
        public override bool CanAcceptNode(DataNode dataNode)
        {
            foreach (QuantityInfo filteredInfo in FilteredItems)
            {
                if (dataNode.PhaseType == filteredInfo.PhaseType && 
                    PQConversion.GetQuantityTypeWithoutQualifierAndSign(dataNode.QuantityType) == filteredInfo.QuantityType)
                { return false; }
            }

            return _quantityTypes.Contains(PQConversion.GetQuantityTypeWithoutQualifierAndSign(dataNode.QuantityType));            
        }

        public override string GroupName
        {
            get { return _name; }
        }

        /// <summary>
        /// Without an icon from the constructor, the icon is looked up from the first quantity type
        /// on first access and cached. This needs at least one quantity type.
        /// </summary>
        public override Bitmap GroupIcon
        {
            get 
            {
                if (_icon == null)
                { _icon = Localization.GetSmallIconByQuantity(this, _quantityTypes[0]); }
                return _icon; 
            }
        }
       
    }
}
