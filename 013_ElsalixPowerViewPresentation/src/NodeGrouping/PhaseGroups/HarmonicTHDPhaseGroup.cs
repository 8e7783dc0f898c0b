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
        private static List<DataNode> GetGroups()
        {
            return new List<DataNode>
            {
                new QuantityLeafGroupNode(QuantityType.V_Harm_Total), new QuantityLeafGroupNode(QuantityType.I_Harm_Total)
            };
        }

        public override Bitmap GroupIcon => Localization.GetSmallIconIpByQuantity(QuantityType.V_Harm_Total);
    }
}
