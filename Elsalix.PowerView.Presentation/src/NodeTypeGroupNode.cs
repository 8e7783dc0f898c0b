/*
 * Abstract group that accepts a node only when its DataNodeType equals the type fixed at
 * construction.
 */
namespace Elsalix.PowerView.Presentation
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
