/*
 * Supplies the empty quantity groups for one record node by delegating to a GroupFactory built
 * from the given power measurement method.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping.PV;
using Elsalix.PowerView.Presentation.PowerMeasurementMethod;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups
{
    public class GroupByQuantityManager : INodeGroupProvider
    {
        private readonly DataNode _recordNode;
        private readonly GroupFactory _groupFactory;

        public GroupByQuantityManager(DataNode recordNode, IPowerMeasurementMethod method)
        {
            _recordNode = recordNode;
            _groupFactory = new GroupFactory(method);
        }

        public List<GroupNode> CreateEmptyNodeGroups(Family instFamily)
        {
            // The groups follow the instrument family stored in the record node passed to the
            // constructor, and a new list is returned on each call.
            return _groupFactory.Get(_recordNode);
        }
    }
}
