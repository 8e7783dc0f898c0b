/*
 * Composite group for interharmonic channels in standard records. It has the same THD leaves as
 * HarmonicsTHDGroup, followed by voltage and current interharmonic subgroups split by phase. Each
 * subgroup receives its own list of seven phase leaves, built fresh on each call.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class InterHarmonicsTHDGroup : MultipleGroupNodeGroup
    {
        public InterHarmonicsTHDGroup()
        {
            AddTHDNodes();
            AddHarmonicNodes();
        }

        /// <summary>
        /// GroupFactory places this group after HarmonicsTHDGroup, whose identical THD leaves are
        /// asked first.
        /// </summary>
        protected virtual void AddTHDNodes()
        {
            AddNode(new QuantityLeafGroupNode(QuantityType.VoltageTHD));
            AddNode(new QuantityLeafGroupNode(QuantityType.CurrentTHD));
        }

        protected virtual void AddHarmonicNodes()
        {
            AddNode(new QuantityGroupNode(QuantityType.InterHarmonicSubgroupsVoltage, GetPhases(QuantityType.Voltage)));
            AddNode(new QuantityGroupNode(QuantityType.InterHarmonicSubgroupsCurrent, GetPhases(QuantityType.Current)));
        }

        /// <summary>
        /// Phases 1 to 3 each yield a Fundamental leaf and a Harmonic leaf, and phase number 0
        /// closes the list. The same layout is built for voltage and for current.
        /// </summary>
        private List<DataNode> GetPhases(QuantityType quantityType)
        {
            return new List<DataNode>
            {
                new PhaseLeafNamedByContentsGroupNode(quantityType, 1, PhaseType.Fundamental), 
                new PhaseLeafNamedByContentsGroupNode(quantityType, 1, PhaseType.Harmonic),

                new PhaseLeafNamedByContentsGroupNode(quantityType, 2, PhaseType.Fundamental),
                new PhaseLeafNamedByContentsGroupNode(quantityType, 2, PhaseType.Harmonic),

                new PhaseLeafNamedByContentsGroupNode(quantityType, 3, PhaseType.Fundamental),
                new PhaseLeafNamedByContentsGroupNode(quantityType, 3, PhaseType.Harmonic),
                new PhaseLeafNamedByContentsGroupNode(quantityType, 0)
            };
        }

        public override string GroupName
        {
            get
            {
                return Localization.GetGroupName("InterHarmTHD");
            }
        }

        public override Bitmap GroupIcon
        {
            get
            {
                return Localization.GetSmallIconByQuantity(this, QuantityType.VoltageHarmonic);
            }
        }
    }
}
