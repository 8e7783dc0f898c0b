using System.Collections.Generic;
using Elsalix.PowerView.Presentation.Commands;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// A composite command that can move any node type, wether it's a site, record
    /// or channel
    /// </summary>
    public class NodeMoveCommand : WrapperCommand
    {
        protected override ICommand Instance { get; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeMoveCommand"/> class.
        /// </summary>
        /// <param name="destinationModel">The destination model.</param>
        /// <param name="destinationNode">The destination node.</param>
        /// <param name="nodesToDelete">The source nodes.</param>
        public NodeMoveCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> nodesToDelete)
        {
            // The first node chooses the move command, so at least one node is required.
            if (nodesToDelete.Count == 0)
            {
                throw new System.ArgumentOutOfRangeException("No nodes selected");
            }

            DataNode node = nodesToDelete[0];
            if (NodeType.IsNodeTypeRecord(node.DataNodeType))
            {
                Instance = new RecordsMoveCommand(destinationModel, destinationNode, nodesToDelete);
                return;
            }
            if (NodeType.IsNodeTypeSite(node.DataNodeType))
            {
                Instance = new SitesMoveCommand(destinationModel, destinationNode, nodesToDelete);
                return;
            }

            // Only records and sites can be moved; any other first node type throws.
            throw new System.NotImplementedException();
        }
    }
}
