/*
 * Leaf group for the positive and negative sequence unsymmetry factors, named after the localized
 * symmetry quantity category.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class SymmetryGroup : QuantityLeafGroupNode
    {
        public SymmetryGroup() : base(Localization.GetQuantityCategory(QuantityCategory.Symmetry), QuantityType.PositiveSequenceUnsymmetryFactor, QuantityType.NegativeSequenceUnsymmetryFactor){}
    }
}
