/*
 * Supplies a fixed set of five empty groups for waveform records, in display order: view
 * snapshots, UIFGroup, waveform harmonics, waveform interharmonics and inverter. The list is the
 * same for every instrument family, and a new list is built on each call.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class WaveformGroupByQuantityManager : INodeGroupProvider
    {
        public List<GroupNode> CreateEmptyNodeGroups(Family instFamily)
        {
            var list = new List<GroupNode>(5)
                           {
                               new ViewSnapshotsGroup(),
                               new UIFGroup(),
                               new WaveformHarmonicsTHDGroup(),
                               new WaveformInterHarmonicsTHDGroup(),
                               new InverterGroup()
                           };
            return list;
        }
    }
}
