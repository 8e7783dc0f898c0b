/*
 * Chooses the power/energy group for an instrument family. E_8 gets the PV variant, which also
 * takes the power measurement method, and every other family gets the standard motor/generator
 * group. Both variants receive an energy direction provider built from the same family.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.PowerMeasurementMethod;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PV
{
    public class PowerEnergyGroupFactory : IGroupFactory<MultipleGroupNodeGroup>
    {
        private readonly IPowerMeasurementMethod _measurementMethod;

        public PowerEnergyGroupFactory(IPowerMeasurementMethod measurementMethod)
        {
            _measurementMethod = measurementMethod;
        }

        public MultipleGroupNodeGroup GetGroup(Family instrumentFamily)
        {
            var energyDirectionProvider = new EnergyDirectionProvider(instrumentFamily);

            if (instrumentFamily == Family.E_8) // PV
                return new PowerEnergyGroupPV(energyDirectionProvider, _measurementMethod);

            return new PowerEnergyGroup(energyDirectionProvider); //for the all other instruments
        }
    }
}
