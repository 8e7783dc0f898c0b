/*
 * Assembles the interharmonics and THD branch. It adds THD leaves for voltage and current, then a
 * voltage and a current interharmonic group, each holding seven per-phase leaves. Both add steps
 * are protected virtual, so a subclass can replace or extend what the constructor inserts while
 * keeping the THD-then-interharmonics order.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    /// <summary>
    /// Constructor calls virtual methods, so a derived override runs before the derived constructor
    /// body.
    /// </summary>
    public class InterHarmonicsTHDGroup : MultipleGroupNodeGroup
    {
        public InterHarmonicsTHDGroup()
        {
            // THD leaves are added first, so they come before the interharmonic groups in the
            // child list.
            AddThdNodes();
            AddHarmonicNodes();
        }

        protected virtual void AddThdNodes()
        {
            AddNode(new QuantityLeafGroupNode(QuantityType.VoltageTHD));
            AddNode(new QuantityLeafGroupNode(QuantityType.CurrentTHD));
        }

        protected virtual void AddHarmonicNodes()
        {
            // GetPhases receives the base type, Voltage or Current, while the interharmonic type
            // goes to the parent QuantityGroupNode.
            AddNode(new QuantityGroupNode(QuantityType.VoltageInterHarmonic, GetPhases(QuantityType.Voltage)));
            AddNode(new QuantityGroupNode(QuantityType.CurrentInterHarmonic, GetPhases(QuantityType.Current)));
        }

        /// <summary>
        /// Three phases each split into angle and magnitude, plus phase 0 without a phase type,
        /// giving seven leaves.
        /// </summary>
        private static List<DataNode> GetPhases(QuantityType quantityType)
        {
            // A new list is created on every call, so the voltage group and the current group each
            // get their own leaf objects.
            return new List<DataNode>
                {
                    new PhaseLeafNamedByContentsGroupNode(quantityType, 1, PhaseType.Angle),
                    new PhaseLeafNamedByContentsGroupNode(quantityType, 1, PhaseType.Magnitude),
                    new PhaseLeafNamedByContentsGroupNode(quantityType, 2, PhaseType.Angle),
                    new PhaseLeafNamedByContentsGroupNode(quantityType, 2, PhaseType.Magnitude),
                    new PhaseLeafNamedByContentsGroupNode(quantityType, 3, PhaseType.Angle),
                    new PhaseLeafNamedByContentsGroupNode(quantityType, 3, PhaseType.Magnitude),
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
            // This uses the VoltageHarmonic icon, not an interharmonic one, which matches
            // HarmonicsTHDGroup.
            get { return Localization.GetSmallIconByQuantity(QuantityType.VoltageHarmonic); }
        }
    }
}
