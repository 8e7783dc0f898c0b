/*
 * A composite with a Consumed and a Regenerated direction group, each holding five power leaves.
 * The active, reactive and apparent leaves each take the total power and the matching energy type
 * together. Power factor and cos phi get their own leaves.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class PowerEnergyGroup : MultipleGroupNodeGroup
    {
        public PowerEnergyGroup()
        {
            // GetPowerNodes is called once per direction, so the two directions never share child
            // node instances.
            AddNode(new EnergyDirectionGroup(EnergyDirection.Consumed, GetPowerNodes()));
            AddNode(new EnergyDirectionGroup(EnergyDirection.Regenerated, GetPowerNodes()));
        }

        private static IEnumerable<DataNode> GetPowerNodes()
        {
            List<DataNode> retVal = new List<DataNode>();
            retVal.Add(new QuantityLeafGroupNode(Localization.GetGroupName("ActivePE"),
                QuantityType.ActivePowerTotal, QuantityType.EnergyActive));
            retVal.Add(new QuantityLeafGroupNode(Localization.GetGroupName("ReactivePE"),
                QuantityType.ReactivePowerTotal, QuantityType.EnergyReactive));
            retVal.Add(new QuantityLeafGroupNode(Localization.GetGroupName("ApparentPE"),
                QuantityType.ApparentPowerTotal, QuantityType.EnergyApparent));
            retVal.Add(new QuantityLeafGroupNode(QuantityType.PowerFactor));
            retVal.Add(new QuantityLeafGroupNode(QuantityType.CosPhi));
            return retVal;
        }

        public override string GroupName
        {
            // This name is a fixed string, unlike the localized names of the other groups.
            get { return "Power & Energy"; }
        }

        public override System.Drawing.Bitmap GroupIcon
        {
            get
            {
                return Localization.GetSmallIconIpPowerEnergy();
            }
        }
    }
}
