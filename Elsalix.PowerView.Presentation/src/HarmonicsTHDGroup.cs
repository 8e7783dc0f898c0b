/*
 * Composite group for harmonic-related channels in standard records: THD leaves, a TDD leaf,
 * per-phase harmonic subgroups for voltage and current, and a K-factor leaf. The constructor adds
 * them in that order, which is also the order MultipleGroupNodeGroup tries them when matching.
 * Each step is virtual, so a subclass can replace one part.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class HarmonicsTHDGroup : MultipleGroupNodeGroup
    {
        /// <summary>
        /// These virtual calls run inside the base constructor, so a subclass override runs before
        /// the subclass's own constructor body and must not rely on fields that body sets.
        /// </summary>
        public HarmonicsTHDGroup()
        {
            AddTHDNodes();
            AddTDDNodes();
            AddHarmonicNodes();
            AddKFactorNodes();
        }

        protected virtual void AddKFactorNodes()
        {
            AddNode(new QuantityLeafGroupNode(QuantityType.KFactor));
        }

        protected virtual void AddTHDNodes()
        {
            AddNode(new QuantityLeafGroupNode(QuantityType.VoltageTHD));
            AddNode(new QuantityLeafGroupNode(QuantityType.CurrentTHD));
        }

        protected virtual void AddTDDNodes()
        {
            AddNode(new QuantityLeafGroupNode(QuantityType.TDD));
        }

        protected virtual void AddHarmonicNodes()
        {
            // Voltage harmonics get seven phase leaves and current harmonics get four; see the two
            // helpers below.
            AddNode(new QuantityGroupNode(QuantityType.VoltageHarmonic, GetPhasesVoltageHarmonic()));
            AddNode(new QuantityGroupNode(QuantityType.CurrentHarmonic, GetPhases(QuantityType.Current)));
        }

        /// <summary>
        /// Phases 1, 2 and 3 followed by phase number 0, with no Fundamental/Harmonic split.
        /// </summary>
        private List<DataNode> GetPhases(QuantityType quantityType)
        {
            return new List<DataNode>
            {
                new HarmPhaseLeafGroupNode(quantityType, 1), 
                new HarmPhaseLeafGroupNode(quantityType, 2),
                new HarmPhaseLeafGroupNode(quantityType, 3), 
                new HarmPhaseLeafGroupNode(quantityType, 0)
            };
        }

        /// <summary>
        /// Each of phases 1 to 3 gets a Fundamental leaf and a Harmonic leaf, then one leaf for
        /// phase number 0: seven children in all, tried in this order.
        /// </summary>
        private List<DataNode> GetPhasesVoltageHarmonic()
        {
            return new List<DataNode>
            {
                new HarmPhaseLeafGroupNode(QuantityType.Voltage, 1, PhaseType.Fundamental), 
                new HarmPhaseLeafGroupNode(QuantityType.Voltage, 1, PhaseType.Harmonic),

                new HarmPhaseLeafGroupNode(QuantityType.Voltage, 2, PhaseType.Fundamental),
                new HarmPhaseLeafGroupNode(QuantityType.Voltage, 2, PhaseType.Harmonic),

                new HarmPhaseLeafGroupNode(QuantityType.Voltage, 3, PhaseType.Fundamental),
                new HarmPhaseLeafGroupNode(QuantityType.Voltage, 3, PhaseType.Harmonic),
                new HarmPhaseLeafGroupNode(QuantityType.Voltage, 0)
            };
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
                return Localization.GetSmallIconByQuantity(this, QuantityType.VoltageHarmonic);
            }
        }
    }
}
