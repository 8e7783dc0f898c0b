/*
 * Assembles the harmonics and THD branch of the quantity tree. The constructor calls private
 * helpers that each append children through AddNode. Most children are single-quantity leaf
 * groups. The two harmonic children are nested groups whose per-phase leaves come from two
 * different list builders. GroupName and GroupIcon take their label and icon from Localization.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;

using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    /// <summary>
    /// Child order follows the call order: THD, TDD, per-phase harmonics, K-factor, TDF, then PWHD.
    /// </summary>
    public class HarmonicsTHDGroup : MultipleGroupNodeGroup
    {
        public HarmonicsTHDGroup()
        {
            AddTHDNodes();
            AddTDDNodes();
            AddHarmonicNodes();
            AddKFactorNodes();
            AddTdfNodes();
            AddPwhdNodes();
        }

        private void AddPwhdNodes()
        {
            // Both PWHD leaves are for current quantities; no voltage PWHD leaf is added.
            AddNode(new QuantityLeafGroupNode(QuantityType.AverageCurrentHarmonicsPWHD));
            AddNode(new QuantityLeafGroupNode(QuantityType.AverageCurrentInterHarmonicsPWHD));
        }

        private void AddTdfNodes()
        {
            AddNode(new QuantityLeafGroupNode(QuantityType.AverageTDF));
        }

        private void AddKFactorNodes()
        {
            AddNode(new QuantityLeafGroupNode(QuantityType.KFactor));
        }

        private void AddTHDNodes()
        {
            // Voltage THD goes in before current THD, so it becomes the first child of the group.
            AddNode(new QuantityLeafGroupNode(QuantityType.VoltageTHD));
            AddNode(new QuantityLeafGroupNode(QuantityType.CurrentTHD));
        }

        private void AddTDDNodes()
        {
            // TDD is added for current only.
            AddNode(new QuantityLeafGroupNode(QuantityType.CurrentTDD));
        }

        private void AddHarmonicNodes()
        {
            // The voltage harmonic group gets seven phase leaves and the current harmonic group
            // gets four, because the two lists come from different helpers.
            AddNode(new QuantityGroupNode(QuantityType.VoltageHarmonic, GetPhasesVoltageHarmonic()));
            // GetPhases receives the base type Current, while the harmonic type CurrentHarmonic is
            // given to the parent QuantityGroupNode.
            AddNode(new QuantityGroupNode(QuantityType.CurrentHarmonic, GetPhases(QuantityType.Current)));
        }

        /// <summary>
        /// Current harmonics get magnitude-only phase leaves 1 to 3 plus phase 0, unlike voltage.
        /// </summary>
        private static List<DataNode> GetPhases(QuantityType quantityType)
        {
            // The list is built anew on each call, so no leaf object is shared between groups.
            // Phase 0 is placed last, after phases 1 to 3.
            return new List<DataNode>
                {
                    new HarmPhaseLeafGroupNode(quantityType, 1),
                    new HarmPhaseLeafGroupNode(quantityType, 2),
                    new HarmPhaseLeafGroupNode(quantityType, 3),
                    new HarmPhaseLeafGroupNode(quantityType, 0)
                };
        }

        /// <summary>
        /// Voltage harmonics split each of phases 1 to 3 into angle and magnitude, plus phase 0,
        /// giving seven leaves.
        /// </summary>
        private static List<DataNode> GetPhasesVoltageHarmonic()
        {
            // For each phase, angle comes before magnitude. For example, phase 2 gives the leaves
            // at list indexes 2 and 3, and phase 0 sits at index 6 with no phase type argument.
            return new List<DataNode>
                {
                    new HarmPhaseLeafGroupNode(QuantityType.Voltage, 1, PhaseType.Angle),
                    new HarmPhaseLeafGroupNode(QuantityType.Voltage, 1, PhaseType.Magnitude),
                    new HarmPhaseLeafGroupNode(QuantityType.Voltage, 2, PhaseType.Angle),
                    new HarmPhaseLeafGroupNode(QuantityType.Voltage, 2, PhaseType.Magnitude),
                    new HarmPhaseLeafGroupNode(QuantityType.Voltage, 3, PhaseType.Angle),
                    new HarmPhaseLeafGroupNode(QuantityType.Voltage, 3, PhaseType.Magnitude),
                    new HarmPhaseLeafGroupNode(QuantityType.Voltage, 0)
                };
        }

        public override string GroupName
        {
            get { return Localization.GetGroupName("HarmTHD"); }
        }

        public override Bitmap GroupIcon
        {
            // This uses the same VoltageHarmonic icon as the interharmonics group.
            get { return Localization.GetSmallIconByQuantity(QuantityType.VoltageHarmonic); }
        }
    }
}
