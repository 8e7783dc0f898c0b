/*
 * A top-level group for one phase number whose subgroups receive the nodes. Totals nodes and nodes
 * of another phase are rejected before any subgroup is asked.
 */
using System.Collections.Generic;
using System.Drawing;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class PhaseLineGroupNode : MultipleGroupNodeGroup
    {
        private readonly int _phaseNumber;
        private readonly string _name;
        private readonly Bitmap _icon;

        public PhaseLineGroupNode(int phaseNumber, IEnumerable<DataNode> dataNodes) : base(dataNodes)
        {
            _phaseNumber = phaseNumber;
            _name = Localization.GetPhaseTreeName(phaseNumber);
            _icon = Localization.GetSmallIconIpByPhase(phaseNumber);
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            // Example: in the group for phase 2, a phase 1 node or any totals node fails here, and
            // no subgroup is probed.
            if (dataNode.PhaseType == PhaseType.Totals || dataNode.PhaseNo != _phaseNumber) return false;
            return base.CanAcceptNode(dataNode);
        }

        public sealed override string GroupName => _name;
        public sealed override Bitmap GroupIcon => _icon;
    }
}
