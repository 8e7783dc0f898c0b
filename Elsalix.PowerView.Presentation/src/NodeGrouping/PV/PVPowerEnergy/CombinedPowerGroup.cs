/*
 * Group node for the combined power quantities. Its child nodes come from the power measurement
 * method at construction, and it is shown under the localized "Combined" name with the yellow
 * combined icon.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.PowerMeasurementMethod;
using Elsalix.PowerView.Presentation.Properties;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PV.PVPowerEnergy
{
    public class CombinedPowerGroup : MultipleGroupNodeGroup
    {
        public CombinedPowerGroup(IPowerMeasurementMethod meMethod)
        {
            AddNodes(meMethod.GetCombinedPowerNodes());
        }

        public override string GroupName
        {
            get { return Localization.GetGroupName("Combined"); }
        }

        public override Bitmap GroupIcon
        {
            get { return Resources.CombinedYellow; }
        }
    }
}
