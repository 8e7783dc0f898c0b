/*
 * Group node for the fundamental power quantities. Its child nodes are supplied by the power
 * measurement method when it is constructed, and it is shown under the localized "Fundamental"
 * name with the yellow fundamental icon.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.PowerMeasurementMethod;
using Elsalix.PowerView.Presentation.Properties;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PV.PVPowerEnergy
{
    public class FundamentalPowerGroup : MultipleGroupNodeGroup
    {
        public FundamentalPowerGroup(IPowerMeasurementMethod measurementMethod)
        {
            AddNodes(measurementMethod.GetFundamentalPowerNodes());
        }

        public override string GroupName
        {
            get { return Localization.GetGroupName("Fundamental"); }
        }

        public override Bitmap GroupIcon
        {
            get { return Resources.FundamentalYellow; }
        }
    }
}
