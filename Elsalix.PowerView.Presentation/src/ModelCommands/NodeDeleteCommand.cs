using System.Collections.Generic;
using Elsalix.PowerView.Presentation.Commands;

namespace Elsalix.PowerView.Presentation.ModelCommands
{
    /// <summary>
    /// A composite command that can delete any node type, wether it's a site, record
    /// or channel.
    /// </summary>
    public class NodeDeleteCommand : WrapperCommand
    {
        /// <summary>
        /// Stays EmptyCommand when no specific command matches, which IsValid reports as false.
        /// </summary>
        private readonly ICommand _instance = EmptyCommand.Instance;

        protected override ICommand Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeDeleteCommand"/> class.
        /// </summary>
        /// <param name="nodeToDelete">The node to delete.</param>
        public NodeDeleteCommand(DataNode nodeToDelete) :
            this(new List<DataNode>(EnumerableHelper.FromSingleItem(nodeToDelete)))
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeDeleteCommand"/> class.
        /// </summary>
        /// <param name="nodesToDelete">The nodes to delete.</param>
        public NodeDeleteCommand(IList<DataNode> nodesToDelete)
        {
            // The first node decides which command is chosen, so an empty list cannot be
            // dispatched.
            if (nodesToDelete.Count == 0)
            {
                throw new System.ArgumentOutOfRangeException("No nodes selected");
            }

            // All nodes are assumed to share the type of the first; a mixed selection is passed
            // whole to the command that type selects.
            DataNode node = nodesToDelete[0];
            if (node.DataNodeType == DataNodeType.Empty ||
                node.DataNodeType == DataNodeType.ViewSnapshotUnsaved)
            {
                // Empty and unsaved snapshot nodes leave the command as the empty command, so
                // nothing gets deleted.
                return;
            }

            if (NodeType.IsNodeTypeRecord(node.DataNodeType))
            {
                _instance = new RecordsDeleteCommand(node.Model as PresentationModel, nodesToDelete);
                return;
            }
            if (NodeType.IsNodeTypeSite(node.DataNodeType))
            {
                _instance = new SitesDeleteCommand(node.Model as PresentationModel, nodesToDelete);
                return;
            }
            if (node.DataNodeType == DataNodeType.ViewSnapshot || node is ViewSnapshotsGroup)
            {
                _instance = new ViewSnapshotDeleteCommand(node.Model as PresentationModel, nodesToDelete);
                return;
            }
            // Any remaining node that lies under a record is treated as a channel.
            if (node.GetParentRecordNode() != null)
            {
                _instance = new ChannelsDeleteCommand(node.Model as PresentationModel, nodesToDelete);
                return;
            }
        }

        /// <summary>
        /// States whether this command can be executed
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Reference comparison with the shared empty command instance.
                return _instance != EmptyCommand.Instance;
            }
        }
    }
}
