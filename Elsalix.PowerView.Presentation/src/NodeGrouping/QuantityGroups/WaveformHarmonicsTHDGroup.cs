/*
 * Waveform harmonics group whose constructor adds a voltage harmonic leaf and then a current
 * harmonic leaf. It is shown under the localized HarmTHD group name with the waveform harmonics
 * icon.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
	internal class WaveformHarmonicsTHDGroup : MultipleGroupNodeGroup
	{
		public WaveformHarmonicsTHDGroup()
		{
			AddNode(new QuantityLeafGroupNode(QuantityType.VoltageHarmonic));
			AddNode(new QuantityLeafGroupNode(QuantityType.CurrentHarmonic));
		}

		public override string GroupName
		{
			get { return Localization.GetGroupName("HarmTHD"); }
		}

		public override Bitmap GroupIcon
		{
			get { return Localization.GetSmallIconWfHarmonics(); }	
		}
	}
}
