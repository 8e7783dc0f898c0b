/*
 * Supplies the tree group nodes for the IEEE 1459 power method, split into combined, fundamental
 * and non-fundamental sets. Each set is a lazy iterator that builds fresh nodes on every
 * enumeration. GetPhases expands one quantity into four nodes: indexes 1 to 3 flagged
 * AvailableOnDGA, then index 0 with no phase flag.
 */
using System.Collections.Generic;
using System.
            Linq;
using Elsalix.PowerView.Presentation.NodeGrouping;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.PowerMeasurementMethod
{
    public class PowerMeasurementMethodMethodIeee1459 : IPowerMeasurementMethod
    {
        public IEnumerable<DataNode> GetCombinedPowerNodes()
        {
            yield return new QuantityLeafGroupNode(QuantityType.Psa);
            yield return new QuantityLeafGroupNode(QuantityType.Psax);
            yield return new QuantityLeafGroupNode(QuantityType.Qa);
            yield return new QuantityLeafGroupNode(QuantityType.PowerFactor);
            
            // Index 0 is passed with no phase flag.
            yield return new PowerHarmPhaseLeafGroupNode(QuantityType.ActiveEnergy, 0);
                // display power harmonic (1,2...50) totals

            foreach (var q in GetPhases(QuantityType.DeltaVoltage))
                yield return q;
        }

        public IEnumerable<DataNode> GetFundamentalPowerNodes()
        {
            yield return new QuantityLeafGroupNode(QuantityType.Sa);
            yield return new QuantityLeafGroupNode(QuantityType.Sax);
            yield return new QuantityLeafGroupNode(QuantityType.Pa);
            yield return new QuantityLeafGroupNode(QuantityType.Qi);

            // Yields four nodes for CosPhi after the four plain quantity nodes, eight in all.
            foreach (var q in GetPhases(QuantityType.CosPhi))
                yield return q;
        }

        public IEnumerable<DataNode> GetNonFundamentalPowerNodes()
        {
            // Yields sixteen nodes, four for each quantity in this order; DeltaVoltage nodes also
            // appear in the combined set.
            foreach (var x in GetPhases(QuantityType.SharmFlicker))
                yield return x;

            foreach (var x in GetPhases(QuantityType.VoltageCrestFactor))
                yield return x;

            foreach (var x in GetPhases(QuantityType.CurrentCrestFactor))
                yield return x;

            foreach (var x in GetPhases(QuantityType.DeltaVoltage))
                yield return x;
        }

        /// <summary>
        /// A new list is built on each call, so every caller gets distinct node instances.
        /// </summary>
        private static List<DataNode> GetPhases(QuantityType quantityType)
        {
            return new List<DataNode>
            {
                new PowerHarmPhaseLeafGroupNode(quantityType, 1, PhaseType.AvailableOnDGA),
                new PowerHarmPhaseLeafGroupNode(quantityType, 2, PhaseType.AvailableOnDGA),
                new PowerHarmPhaseLeafGroupNode(quantityType, 3, PhaseType.AvailableOnDGA),
                new PowerHarmPhaseLeafGroupNode(quantityType, 0)
            };
        }
    }
}
