/*
 * A leaf group under the unsymmetry category name that accepts the ten listed quantity types.
 * These are the UMaxRelRange and UMinRelRange types with suffixes A, B and C and without a suffix,
 * plus u2Independent and u0Independent. The icon is passed in, so the lazy icon lookup in
 * QuantityLeafGroupNode is not used.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class PVSymmetryGroup : QuantityLeafGroupNode
    {
        public PVSymmetryGroup()
            : base(Localization.GetQuantityCategory(QuantityCategory.Unsymmetry),
            Properties.Resources.IconQuantityVoltageUnsymmetryIpSmall,
               QuantityType.UMaxRelRangeA,
               QuantityType.UMinRelRangeA,
               QuantityType.UMaxRelRangeB,
               QuantityType.UMinRelRangeB,
               QuantityType.UMaxRelRangeC,
               QuantityType.UMinRelRangeC,
               QuantityType.UMaxRelRange,
               QuantityType.UMinRelRange,
               QuantityType.u2Independent,
               QuantityType.u0Independent)
        { }  
    }
}
