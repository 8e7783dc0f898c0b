/*
 * A phase line group in which nodes matching the given predicate bypass the phase and totals
 * checks. They are offered straight to the subgroups, which decide on their own.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class PhaseLineGroupNodeWithException : PhaseLineGroupNode
    {
        private readonly Predicate<DataNode> _exceptionMatch;

        public PhaseLineGroupNodeWithException(int phaseNumber, IEnumerable<DataNode> dataNodes, Predicate<DataNode> exceptionMatch)
            : base(phaseNumber, dataNodes)
        {
            _exceptionMatch = exceptionMatch;
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            if (_exceptionMatch(dataNode)) return CanAcceptBySubGroup(dataNode);
            return base.CanAcceptNode(dataNode);
        }
    }
}
