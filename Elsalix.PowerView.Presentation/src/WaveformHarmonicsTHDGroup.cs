/*
 * A composite for waveform records with one leaf each for voltage and current harmonics. It shares
 * the "HarmTHD" name with HarmonicsTHDGroup but uses the waveform harmonics icon.
 */
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    internal class WaveformHarmonicsTHDGroup : MultipleGroupNodeGroup
    {
        public WaveformHarmonicsTHDGroup()
        {
            // Voltage is tried before current.
            AddNode(new QuantityLeafGroupNode(QuantityType.VoltageHarmonic));
            AddNode(new QuantityLeafGroupNode(QuantityType.CurrentHarmonic));
        }

        public override string GroupName
        {
            get
            {
                return Localization.GetGroupName("HarmTHD");
            }
        }

        public override Bitmap GroupIcon
        {
            get
            {
                return Localization.GetSmallIconWfHarmonics();
            }
        }
    }
}
