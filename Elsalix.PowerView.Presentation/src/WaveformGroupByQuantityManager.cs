/*
 * Supplies the fixed groups used when a waveform record is grouped by quantity. Here harmonics and
 * interharmonics are flat leaves, without the per-phase split of the standard groups.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class WaveformGroupByQuantityManager : INodeGroupProvider
    {
        /// <summary>
        /// Every waveform record gets the same four groups, in this priority order.
        /// </summary>
        public List<GroupNode> CreateEmptyNodeGroups(Family instFamily, PowerMeasurementMethodEnum measrMethod)
        {
            return new List<GroupNode>
            {   
                new ViewSnapshotsGroup(),
                new UIFGroup(),
                new WaveformHarmonicsTHDGroup(),
                new WaveformInterHarmonicsTHDGroup()
            };
        }
    }

    /// <summary>
    /// Holds one leaf each for voltage and current interharmonic subgroups, shown under the same
    /// localized name as InterHarmonicsTHDGroup.
    /// </summary>
    internal class WaveformInterHarmonicsTHDGroup : MultipleGroupNodeGroup
    {
        public WaveformInterHarmonicsTHDGroup()
        {
            AddNode(new QuantityLeafGroupNode(QuantityType.InterHarmonicSubgroupsVoltage));
            AddNode(new QuantityLeafGroupNode(QuantityType.InterHarmonicSubgroupsCurrent));
        }

        public override string GroupName
        {
            get
            {
                return Localization.GetGroupName("InterHarmTHD");
            }
        }

        public override System.Drawing.Bitmap GroupIcon
        {
            get
            {
                return Localization.GetSmallIconWfHarmonics();
            }
        }
    }

}
