/*
 * Chooses between the PV and regular variants of the power/energy and symmetry groups by
 * instrument family: Family435 gets the PV groups, and every other family gets the regular ones.
 * Each call returns a new instance, so every caller gets its own subtree.
 */
using Elsalix.PowerView.Presentation.NodeGrouping.PV;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.PowerMeasurementMethod;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PhaseGroups
{
    class PVOrRegularProvider
    {
        private readonly IPowerMeasurementMethod _powerMeasurementMethod;

        public PVOrRegularProvider(IPowerMeasurementMethod powerMeasurementMethod)
        {
            _powerMeasurementMethod = powerMeasurementMethod;
        }

        public MultipleGroupNodeGroup GetPowerEnergyGroup(Family family)
        {
            if (family == Family.Family435)
                return new PowerEnergyGroupPV(new EnergyDirectionProvider(family), _powerMeasurementMethod);
            return new PowerEnergyPhaseGroup();
        }

        public QuantityLeafGroupNode GetSymmetryGroup(Family family)
        {
            if (family == Family.Family435)
                return new PVSymmetryGroup();
            return new SymmetryGroup();
        }
    }
}
