/*
 * A power and energy composite whose contents depend on the record's power measurement method. The
 * Consumed and Regenerated direction groups are both filled with the same kinds of subgroups,
 * built separately for each direction.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class PowerEnergyGroupPV : MultipleGroupNodeGroup
    {
        private readonly PowerMeasurementMethodEnum _measurementMethod;

        public PowerEnergyGroupPV(PowerMeasurementMethodEnum measurementMethod)
        {
            // Must be assigned before the two AddNode calls, since GetPowerNodes switches on it.
            _measurementMethod = measurementMethod;
            AddNode(new EnergyDirectionGroup(EnergyDirection.Consumed, GetPowerNodes()));
            AddNode(new EnergyDirectionGroup(EnergyDirection.Regenerated, GetPowerNodes()));
        }

        /// <summary>
        /// IEEE1459 yields combined, fundamental and non-fundamental power groups;
        /// ManufacturerSpecific and NoPhaseAngle yield only the first two. Any other method throws
        /// NotSupportedException, which surfaces from the constructor.
        /// </summary>
        private IEnumerable<DataNode> GetPowerNodes()
        {
            List<DataNode> nodes;
            switch (_measurementMethod)
            {
                case PowerMeasurementMethodEnum.IEEE1459:
                    nodes = new List<DataNode>
                    {
                        new CombinedPowerGroup(_measurementMethod),
                        new FundamentalPowerGroup(_measurementMethod),
                        new NonFundamentalPowerGroup()
                    };
                    break;
                case PowerMeasurementMethodEnum.ManufacturerSpecific:
                case PowerMeasurementMethodEnum.NoPhaseAngle:
                    nodes = new List<DataNode>
                    {
                        new CombinedPowerGroup(_measurementMethod),
                        new FundamentalPowerGroup(_measurementMethod)
                    };
                    break;
                default:
                    throw new NotSupportedException("Measurement method is not supported");
            }
            return nodes;
        }

        public override string GroupName
        {
            get
            {
                return Localization.GetGroupName("PowerEnergy");
            }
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
