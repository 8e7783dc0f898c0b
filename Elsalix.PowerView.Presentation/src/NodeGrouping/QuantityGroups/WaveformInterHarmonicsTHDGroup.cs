/*
 * Waveform interharmonics group whose constructor adds a voltage interharmonic leaf and then a
 * current interharmonic leaf. It is shown under the localized InterHarmTHD group name and reuses
 * the waveform harmonics icon from the harmonics group.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    class WaveformInterHarmonicsTHDGroup : MultipleGroupNodeGroup
    {
        public WaveformInterHarmonicsTHDGroup()
        {
            AddNode(new QuantityLeafGroupNode(QuantityType.VoltageInterHarmonic));
            AddNode(new QuantityLeafGroupNode(QuantityType.CurrentInterHarmonic));
        }

        public override string GroupName
        {
            get { return Localization.GetGroupName("InterHarmTHD"); }
        }

        public override Bitmap GroupIcon
        {
            get { return Localization.GetSmallIconWfHarmonics(); } 
        }
    }
}
