/*
 * Factory that returns a PowerEnergyGroupPV, built with the stored measurement method, for the
 * HandheldPV family, and a plain PowerEnergyGroup for every other family.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class PowerEnergyGroupFactory : IGroupFactory<MultipleGroupNodeGroup>
    {
        /// <summary>
        /// Power measurement method
        /// </summary>
        private readonly PowerMeasurementMethodEnum _measurementMethod;

        // Constructor
        public PowerEnergyGroupFactory(PowerMeasurementMethodEnum measurementMethod)
        {
            _measurementMethod = measurementMethod;
        }

        public MultipleGroupNodeGroup GetGroup(Family instFamily)
        {
            if(instFamily == Family.HandheldPV)
            {
                return new PowerEnergyGroupPV(_measurementMethod);
            }
            else
            {
                // This returns PowerEnergyGroup, whereas PVOrRegularProvider returns
                // PowerEnergyPhaseGroup for the same family.
                return new PowerEnergyGroup();
            }
        }
    }
}
