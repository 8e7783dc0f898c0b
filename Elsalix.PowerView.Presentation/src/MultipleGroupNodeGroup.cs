/*
 * Base for groups that route a node into one of their child groups instead of holding it directly.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public abstract class MultipleGroupNodeGroup : GroupNode
    {
        /// <summary>
        /// Child picked by the last successful CanAcceptNode call; AddToGroup forwards the node to
        /// it.
        /// </summary>
        protected GroupNode destinationNode;

        public MultipleGroupNodeGroup()
        {
        }

        public MultipleGroupNodeGroup(IEnumerable<DataNode> dataNodes)
        {
            foreach (DataNode dataNode in dataNodes)
            {
                AddNode(dataNode);
            }
        }
       
        /// <summary>
        /// Asks children in insertion order and remembers the first GroupNode child that accepts;
        /// non-group children are skipped. A false result leaves destinationNode as it was.
        /// </summary>
        public override bool CanAcceptNode(DataNode dataNode)
        {
            foreach (DataNode node in DataNodes)
            {
                GroupNode child = node as GroupNode;
                if (child != null && child.CanAcceptNode(dataNode))
                {
                    destinationNode = child;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Callers are expected to call CanAcceptNode for the same node just before this, as
        /// NodeGroupManager does. Only when no child has been chosen yet does it check again,
        /// throwing ArgumentException if no child accepts.
        /// </summary>
        public override void AddToGroup(DataNode dataNode)
        {
            if (destinationNode == null)
            {
                if (!CanAcceptNode(dataNode))
                {
                    throw new System.ArgumentException("Group can not accept this node");
                }
            }

            destinationNode.AddToGroup(dataNode);
        }
    }
}
