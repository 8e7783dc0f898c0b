/*
 * A leaf group under the unsymmetry category name that accepts Unsymmetry and Unbalance, with its
 * icon looked up from Unsymmetry.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class SymmetryGroup : QuantityLeafGroupNode
    {
        public SymmetryGroup()
            : base(Localization.GetQuantityCategory(QuantityCategory.Unsymmetry),
               QuantityType.Unsymmetry,
               QuantityType.Unbalance)
        {
           
        }
      
    }
}
