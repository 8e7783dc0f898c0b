/*
 * Builds the harmonic group that GroupByPhaseManager places in each phase group, holding voltage
 * and current harmonic quantities plus two leaf sub-groups for voltage and current THD.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PhaseGroups
{
    /// <summary>
    /// Harmonic group whose icon is fixed to the voltage harmonic total icon.
    /// </summary>
    public sealed class HarmonicTHDPhaseGroup : MultipleGroupOrQuantityLeafGroup
    {
        public HarmonicTHDPhaseGroup() : base(GetGroups(), Localization.GetGroupName("HarmTHD"),
                PQ.QuantityType.VoltageHarmonic,
                PQ.QuantityType.CurrentHarmonic)
        {
        }

        private static List<DataNode> GetGroups()
        {
            // A new list with new sub-groups is made on each call, so each phase's instance gets
            // nodes of its own.
            return new List<DataNode>
            {
                new QuantityLeafGroupNode(QuantityType.VoltageTHD), new QuantityLeafGroupNode(QuantityType.CurrentTHD)
            };
        }

        public override Bitmap GroupIcon => Localization.GetSmallIconIpByQuantity(QuantityType.VoltageTHD);
    }
}
