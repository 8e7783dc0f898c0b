/*
 * Chooses the concrete copy command from the kind of the first selected node and keeps it in
 * Instance: record nodes get RecordsCopyCommand, site nodes SitesCopyCommand and sub site nodes
 * SubSitesCopyCommand.
 */
using Elsalix.PowerView.Presentation.Commands;
using Elsalix.PowerView.Presentation.ModelCommands.SitesCommand;
using Elsalix.PowerView.Presentation.ModelCommands.SubSitesCommand;
using Elsalix.PowerView.Presentation.TreeModel;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.ModelCommands.NodeCommand
{
    /// <summary>
    /// Command for copy operation on a <see cref="DataNode"/>
    /// </summary>
    public class NodeCopyCommand : WrapperCommand
    {
        public NodeCopyCommand(PresentationModel destinationModel, DataNode destinationNode, IList<DataNode> nodesToDelete)
        {
            // An empty selection throws here, before the first node is indexed.
            if (nodesToDelete.Count == 0)
            {
                throw new ArgumentOutOfRangeException("No nodes selected");
            }

            // Only the first node's type decides the command; the whole list is passed on
            // unchanged.
            var firstNode = nodesToDelete[0];
            if (firstNode.DataNodeType.IsNodeTypeRecord())
            {
                Instance = new RecordsCopyCommand(destinationModel, destinationNode, nodesToDelete);
                return;
            }

            if (firstNode.DataNodeType.IsNodeTypeSite())
            {
                Instance = new SitesCopyCommand(destinationModel, destinationNode, nodesToDelete);
                return;
            }

            if (firstNode.DataNodeType.IsNodeTypeSubSite())
            {
                Instance = new SubSitesCopyCommand(destinationModel, destinationNode, nodesToDelete);
                return;
            }

            // Node types that are not record, site or sub site are rejected.
            throw new NotImplementedException();
        }

        protected override ICommand Instance { get; }
    }
}
