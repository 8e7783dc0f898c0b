/*
 * A group that admits only totals nodes and hands each one to its first accepting subgroup. Its
 * name and icon come from the totals phase description with phase number 0.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class TotalsGroupNode : MultipleGroupNodeGroup
    {
        public TotalsGroupNode(IList<DataNode> dataNodes) : base(dataNodes)
        {
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // Nodes of any other phase type fail before any subgroup is asked.
            if (dataNode.PhaseType != PhaseType.Totals) return false;
            return base.CanAcceptNode(dataNode);
        }

        public sealed override string GroupName
        {
            get
            {
                return Localization.GetPhaseDescription(PhaseType.Totals, 0);
            }
        }

        public sealed override Bitmap GroupIcon
        {
            get
            {
                return Localization.GetSmallIconIpByPhase(PhaseType.Totals, 0);
            }
        }
    }
}
