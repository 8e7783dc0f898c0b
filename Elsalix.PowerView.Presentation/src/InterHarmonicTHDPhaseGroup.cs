/*
 * Interharmonic THD group. The Fund and Rms quantity types are accepted directly as leaves, while
 * R and S go to the two sub-leaf groups built by GetGroups. The name is localized under
 * "InterHarmTHD", and the icon comes from the first listed type.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation;

namespace Elsalix.PowerView.Presentation
{
    public class InterHarmonicTHDPhaseGroup : MultipleGroupOrQuantityLeafGroup
    {
        public InterHarmonicTHDPhaseGroup()
            : base(GetGroups(), Localization.GetGroupName("InterHarmTHD"),
                QuantityType.Interharmonic_THD_Fund, QuantityType.Interharmonic_THD_Rms)
        {
        }

        private static List<DataNode> GetGroups()
        {
            return new List<DataNode>
            {
                new QuantityLeafGroupNode(QuantityType.Interharmonic_THD_R),
                new QuantityLeafGroupNode(QuantityType.Interharmonic_THD_S)
            };
        }
    }
}
