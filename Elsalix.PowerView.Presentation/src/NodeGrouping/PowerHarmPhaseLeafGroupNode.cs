/*
 * Phase leaf group node for power harmonic quantities that only changes its base's small icon,
 * picking it by phase number.
 */
using System.Drawing;

using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class PowerHarmPhaseLeafGroupNode : PhaseLeafNamedByContentsGroupNode
    {
        public PowerHarmPhaseLeafGroupNode(QuantityType qType, int phaseNo, PhaseType phaseType) : base(qType, phaseNo, phaseType)
        {
        }

        /// <summary>
        /// Phase type is omitted here and left to the base constructor.
        /// </summary>
        public PowerHarmPhaseLeafGroupNode(QuantityType qType, int phaseNo) : base(qType, phaseNo)
        {
        }

        public override Bitmap IconSmall
        {
            get
            {
                // The icon comes from Localization using the group's phase number.
                return Localization.GetSmallIconPowerHarmByPhase(GroupPhaseNo);
            }
        }
    }
}
