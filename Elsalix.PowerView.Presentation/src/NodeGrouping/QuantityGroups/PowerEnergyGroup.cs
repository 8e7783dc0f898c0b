/*
 * Standard power/energy group for non-PV instruments, split into a motor subgroup and a generator
 * subgroup that share one energy direction provider. Each subgroup holds the same five leaf
 * groups: active, reactive and apparent power, each paired with its fundamental counterpart, then
 * apparent power of load and displacement factor.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class PowerEnergyGroup : MultipleGroupNodeGroup
    {
        public PowerEnergyGroup(EnergyDirectionProvider energyDirectionProvider)
        {
            AddNode(new EnergyDirectionGroup(energyDirectionProvider, EnergyDirection.Motor, GetPowerNodes()));
            // GetPowerNodes runs once per direction, so the motor and generator subgroups each
            // receive their own node instances instead of sharing the same objects.
            AddNode(new EnergyDirectionGroup(energyDirectionProvider, EnergyDirection.Generator, GetPowerNodes()));
        }

        private static IEnumerable<DataNode> GetPowerNodes()
        {
            var dataNodes = new List<DataNode>();
            // Each of these three leaves puts the total and the fundamental quantity of one power
            // kind under a single localized name.
            dataNodes.Add(new QuantityLeafGroupNode(Localization.GetGroupName("ActivePE"), QuantityType.ActivePower, QuantityType.FundamentalActivePower));
            dataNodes.Add(new QuantityLeafGroupNode(Localization.GetGroupName("ReactivePE"), QuantityType.ReactivePower, QuantityType.FundamentalReactivePower));
            dataNodes.Add(new QuantityLeafGroupNode(Localization.GetGroupName("ApparentPE"), QuantityType.ApparentPower, QuantityType.FundamentalApparentPower));
            dataNodes.Add(new QuantityLeafGroupNode(QuantityType.ApparentOfLoad));
            dataNodes.Add(new QuantityLeafGroupNode(QuantityType.DisplacementFactor));
            return dataNodes;
        }

        public override string GroupName
        {
            get { return Localization.GetGroupName("PowerEnergy"); }
        }

        public override Bitmap GroupIcon
        {
            get { return Localization.GetSmallIconIpPowerEnergy(); }
        }
    }
}
