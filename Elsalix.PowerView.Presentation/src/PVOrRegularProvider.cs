/*
 * Picks PV-specific or regular group variants by instrument family. HandheldPV yields
 * PowerEnergyGroupPV or PVSymmetryGroup; any other family yields PowerEnergyPhaseGroup or
 * SymmetryGroup.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    internal class PVOrRegularProvider
    {
        /// <summary>
        /// Determines the way how power and energy are calculated
        /// </summary>
        private readonly PowerMeasurementMethodEnum _powerMeasurementMethod;

        public PVOrRegularProvider(PowerMeasurementMethodEnum powerMeasurementMethod)
        {
            _powerMeasurementMethod = powerMeasurementMethod;
        }
        
        /// <summary>
        /// The stored measurement method is passed on only to the PV energy group; the regular
        /// group is built without arguments.
        /// </summary>
        public MultipleGroupNodeGroup GetEnergyGroup(Family instFamily)
        {
            if (instFamily == Family.HandheldPV)
            {
                return new PowerEnergyGroupPV(_powerMeasurementMethod);
            }
            else
            {
                return new PowerEnergyPhaseGroup();
            }
        }

        public QuantityLeafGroupNode GetSymmetryGroup(Family instFamily)
        {
            if (instFamily == Family.HandheldPV)
            {
                return new PVSymmetryGroup();
            }
            else
            {
                return new SymmetryGroup();
            }
        }
    }
}
