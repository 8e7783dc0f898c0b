/*
 * Builds the power and energy group with two children, one for motor and one for generator energy
 * direction, and fills both from the measurement method passed in. The constructor must store that
 * method before adding the children, because each call to GetPowerNodes reads the field to create
 * its builder.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.PowerMeasurementMethod;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PV
{
    /// <summary>
    /// PV variant: each direction holds the combined, fundamental and non-fundamental groups from
    /// the measurement method.
    /// </summary>
    public class PowerEnergyGroupPV : MultipleGroupNodeGroup
    {
        /// <summary>
        /// Set once in the constructor and read only by GetPowerNodes while the constructor runs.
        /// </summary>
        private readonly IPowerMeasurementMethod _measurementMethod;

        public PowerEnergyGroupPV(IEnergyDirectionProvider energyDirectionProvider, IPowerMeasurementMethod measurementMethod)
        {
            // This must run before the AddNode calls, because GetPowerNodes would otherwise hand
            // the builder the field's default value.
            _measurementMethod = measurementMethod;
            AddNode(new EnergyDirectionGroup(energyDirectionProvider, EnergyDirection.Motor, GetPowerNodes()));
            // GetPowerNodes is called a second time rather than reusing the first result, so each
            // direction group gets its nodes from a separate builder instance.
            AddNode(new EnergyDirectionGroup(energyDirectionProvider, EnergyDirection.Generator, GetPowerNodes()));
        }

        private IEnumerable<DataNode> GetPowerNodes()
        {
            var lPowerEnergyBuilder = new PowerEnergyGroupPVBuilder(_measurementMethod);
            return lPowerEnergyBuilder.GetPowerNodes();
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
