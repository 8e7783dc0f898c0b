/*
 * A group whose children are subgroups: acceptance is delegated to the first child group that
 * accepts the node, and that child is remembered as the destination for the next AddToGroup.
 * CanAcceptNode must therefore be called for a node just before AddToGroup is called for the same
 * node.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public abstract class MultipleGroupNodeGroup : GroupNode
    {
        private GroupNode _destinationNode;

        public MultipleGroupNodeGroup()
        {
        }

        /// <summary>
        /// Children are added in the given order, which is also the order in which
        /// CanAcceptBySubGroup probes them.
        /// </summary>
        public MultipleGroupNodeGroup(IEnumerable<DataNode> dataNodes)
        {
            foreach (DataNode dataNode in dataNodes)
            {
                AddNode(dataNode);
            }
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            return CanAcceptBySubGroup(dataNode);
        }

        /// <summary>
        /// Asks the child groups only; derived groups that skip their own checks call it.
        /// </summary>
        protected bool CanAcceptBySubGroup(DataNode dataNode)
        {
            foreach (var node in DataNodes)
            {
                GroupNode group = node as GroupNode;
                if (group != null && group.CanAcceptNode(dataNode))
                {
                    _destinationNode = group;
                    return true;
                }
            }
            return false;
        }

        public override void AddToGroup(DataNode dataNode)
        {
            // If no destination has been recorded, acceptance is checked here, and an
            // ArgumentException is thrown when no child group accepts the node.
            if (_destinationNode == null && !CanAcceptNode(dataNode)) throw new System.ArgumentException("Group can not accept this node");
            _destinationNode.AddToGroup(dataNode);
        }
    }
}
