/*
 * Produces the three PV power subgroups in display order: combined, fundamental and
 * non-fundamental. Each subgroup fills its children from the shared measurement method, and every
 * call creates a new list and new group objects.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.NodeGrouping.PV.PVPowerEnergy;
using Elsalix.PowerView.Presentation.PowerMeasurementMethod;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PV
{
    public class PowerEnergyGroupPVBuilder
    {
        private readonly IPowerMeasurementMethod _measurementMethod;

        public PowerEnergyGroupPVBuilder(IPowerMeasurementMethod measurementMethod)
        {
            _measurementMethod = measurementMethod;
        }

        public IEnumerable<DataNode> GetPowerNodes()
        {
            var dataNodes = new List<DataNode>
                {
                    new CombinedPowerGroup(_measurementMethod),
                    new FundamentalPowerGroup(_measurementMethod),
                    new NonFundamentalPowerGroup(_measurementMethod)
                };

            return dataNodes;
        }
    }
}
