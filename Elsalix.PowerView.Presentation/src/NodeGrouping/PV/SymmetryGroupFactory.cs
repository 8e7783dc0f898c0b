/*
 * Returns the PV symmetry group for the E_8 instrument family and the standard positive/negative
 * sequence symmetry group for any other family.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PV
{
    public class SymmetryGroupFactory : IGroupFactory<QuantityLeafGroupNode>
    {
        public QuantityLeafGroupNode GetGroup(Family instFamily)
        {
            if(instFamily == Family.E_8)
                return new PVSymmetryGroup();

            return new SymmetryGroup();
        }
    }
}
