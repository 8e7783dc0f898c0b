/*
 * Builds the interharmonic group that GroupByPhaseManager adds to each phase group, one instance
 * per phase.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PhaseGroups
{
    /// <summary>
    /// Takes voltage and current interharmonics as leaves and routes their totals into two
    /// sub-groups.
    /// </summary>
    public sealed class InterHarmonicTHDPhaseGroup : MultipleGroupOrQuantityLeafGroup
    {
        public InterHarmonicTHDPhaseGroup() : base(GetGroups(), Localization.GetGroupName("InterHarmTHD"),
                PQ.QuantityType.VoltageInterHarmonic,
                PQ.QuantityType.CurrentInterHarmonic)
        {
        }

        private static List<DataNode> GetGroups()
        {
            // Built fresh on each call, so the four phase groups never share these total
            // sub-groups; unlike the harmonic group, no icon is overridden here.
            return new List<DataNode>
            {
                new QuantityLeafGroupNode(PQ.QuantityType.V_InterHarm_Total), 
                new QuantityLeafGroupNode(PQ.QuantityType.I_InterHarm_Total)
            };
        }
    }
}
