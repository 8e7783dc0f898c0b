/*
 * A group node for one phase that only overrides the small icon, picking the harmonic-by-phase
 * icon from its group phase number; both constructors pass their arguments straight to the base.
 */
using Elsalix.PowerView.PQ;
using System;
using System.Drawing;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class HarmPhaseLeafGroupNode : PhaseLeafNamedByContentsGroupNode
    {
        public HarmPhaseLeafGroupNode(QuantityType qType, 
            Int32 phaseNo, PhaseType phaseType)
            : base(qType, phaseNo, phaseType)
        {
        }
        public HarmPhaseLeafGroupNode(QuantityType qType,
            Int32 phaseNo)
            : base(qType, phaseNo)
        {
        }
        public override Bitmap IconSmall
        {
            get
            {
                // The icon depends only on the phase number; the phase type given to the first
                // constructor does not affect it.
                return Localization.GetSmallIconHarmByPhase(
                    GroupPhaseNo);
            }
        }
    }
}
