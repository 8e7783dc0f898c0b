/*
 * Base for groups that admit a node only when its node type equals the one fixed at construction.
 */
using Elsalix.PowerView.Presentation.TreeModel;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public abstract class NodeTypeGroupNode : GroupNode
    {
        private readonly DataNodeType _nodeType;

        public NodeTypeGroupNode(DataNodeType nodeType)
        {
            _nodeType = nodeType;
        }

        public override bool CanAcceptNode(DataNode dataNode)
        {
            return dataNode.DataNodeType == _nodeType;
        }
    }
}
