/*
 * A subgroup container with a fixed localized power/energy name and icon. As constructed it has no
 * child groups, so CanAcceptNode returns false for any node.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PhaseGroups
{
    public class PowerEnergyPhaseGroup : MultipleGroupNodeGroup
    {
        private readonly QuantityType[] _types;

        public sealed override string GroupName => Localization.GetGroupName("PowerEnergy");

        public sealed override Bitmap GroupIcon => Localization.GetSmallIconIpPowerEnergy();
    }
}
