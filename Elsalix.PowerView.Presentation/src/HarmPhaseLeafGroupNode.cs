/*
 * A phase leaf group for harmonic quantities. It keeps the grouping behaviour of its base but
 * picks its small icon by the group's phase number through the harmonic-by-phase icon lookup.
 */
using System.Drawing;
using Elsalix.PowerView.Presentation;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class HarmPhaseLeafGroupNode : PhaseLeafNamedByContentsGroupNode
    {
        public HarmPhaseLeafGroupNode(QuantityType qType, int phaseNo, PhaseType phaseType)
            : base(qType, phaseNo, phaseType)
        {
        }

        public HarmPhaseLeafGroupNode(QuantityType qType, int phaseNo)
            : base(qType, phaseNo)
        {
        }

        public override Bitmap IconSmall
        {
            get { return Localization.GetSmallIconHarmByPhase(GroupPhaseNo); }
        }
    }
}
