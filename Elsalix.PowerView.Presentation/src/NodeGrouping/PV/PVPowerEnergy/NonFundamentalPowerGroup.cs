/*
 * Sealed group node for the non-fundamental power quantities. Its child nodes are supplied by the
 * power measurement method at construction, and it is shown under the localized "NonFundamental"
 * name with the yellow harmonics icon.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.PowerMeasurementMethod;
using Elsalix.PowerView.Presentation.Properties;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PV.PVPowerEnergy
{
    public sealed class NonFundamentalPowerGroup : MultipleGroupNodeGroup
    {
        public NonFundamentalPowerGroup(IPowerMeasurementMethod measurementMethod)
        {
            AddNodes(measurementMethod.GetNonFundamentalPowerNodes());
        }

        public override string GroupName
        {
            get { return Localization.GetGroupName("NonFundamental"); }
        }

        public override Bitmap GroupIcon
        {
            get { return Resources.HarmonicslYellow; }
        }
    }
}
