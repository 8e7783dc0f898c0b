/*
 * Internal contract that returns a list of GroupNode objects for an instrument Family.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    internal interface INodeGroupProvider
    {
        List<GroupNode> CreateEmptyNodeGroups(Family instFamily);
    }
}
