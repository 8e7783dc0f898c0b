/*
 * Rebuilds the quantity groups under each record node of the tree model. GroupModel walks the
 * root's first child and its following siblings through NextNode, and passes each record node to
 * GroupSingleRecordNode, whether the record sits directly under that child or under a sub-site.
 * GroupSingleRecordNode gathers the record's visible and hidden children and detaches the old
 * group nodes. It then lets NodeGroupManager build new groups from the rest under the
 * GroupCriteria and attaches them. The instrument family and GroupOptions then decide which groups
 * are unchecked and hidden. Nodes marked to be placed last are attached at the very end.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using System.Collections.Generic;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class NodeGrouping
    {
        /// <summary>
        /// Passed to NodeGroupManager to choose how the quantities are grouped.
        /// </summary>
        private readonly GroupCriteria _groupBy;
        /// <summary>
        /// Flag set tested with a bitwise and in GroupSingleRecordNode to decide which groups are
        /// hidden.
        /// </summary>
        private readonly GroupOptions _groupOptions;

        public NodeGrouping(GroupCriteria groupBy, GroupOptions groupOptions)
        {
            _groupBy = groupBy;
            _groupOptions = groupOptions;
        }

        /// <summary>
        /// Group quantities in single record node group.
        /// </summary>
        /// <param name="model">Data model to access.</param>
        public void GroupModel(TreeModel model)
        {
            DataNode sNode = model.Root;
            if (!sNode.HasChildren)
            {
                return;
            }

            // Iteration starts at the root's first child and continues through NextNode until it
            // returns null.
            sNode = sNode.DataNodes[0];
            while (sNode != null)
            {
                if (sNode.HasSubSiteChildren)
                {
                    // A site with sub-sites may also hold records of its own (records that name no
                    // sub-site of it): those are grouped where they stand.
                    foreach (DataNode child in sNode.DataNodes)
                    {
                        if (child.DataNodeType.IsNodeTypeRecord())
                        {
                            GroupSingleRecordNode(child);
                            continue;
                        }
                        // Any child that is not a record is taken as a sub-site, and each of its
                        // children is grouped as a record node.
                        foreach (DataNode singleRecordNode in child.DataNodes)
                        {
                            GroupSingleRecordNode(singleRecordNode);
                        }
                    }
                }
                else if (sNode.HasRecordChildren)
                {
                    // Every child is treated as a record node here, with no type check.
                    foreach (DataNode singleRecordNode in sNode.DataNodes)
                    {
                        GroupSingleRecordNode(singleRecordNode);
                    }
                }

                sNode = sNode.NextNode;
            }
        }

        /// <summary>
        /// Will make groups on single record node.
        /// </summary>
        /// <param name="singleRecordNode">The single record node.</param>
        public void GroupSingleRecordNode(DataNode singleRecordNode)
        {
            List<DataNode> notGroupableNodes = new List<DataNode>();
            List<DataNode> groupableNodes = new List<DataNode>();
            List<DataNode> shouldBePlacedLast = new List<DataNode>();

            // Children of hidden nodes are gathered too, so groups hidden by an earlier pass are
            // rebuilt; HiddenNodes is cleared once they have been collected.
            List<DataNode> allChildren = new List<DataNode>(singleRecordNode.GetAllChildren());
            foreach (var hiddenChild in singleRecordNode.HiddenNodes)
            {
                var child = hiddenChild.GetAllChildren();
                allChildren.AddRange(child);
            }

            DataNode viewSnapshots = null;
            foreach (var node in allChildren)
            {
                // A node that must group separately and is not marked place-last falls through
                // both branches and is left where it is.
                if (!node.MustGroupSeparately)
                {
                    // Existing group nodes are detached rather than regrouped, because
                    // NodeGroupManager builds new ones.
                    if (node.DataNodeType.IsNodeTypeGroup())
                    {
                        notGroupableNodes.Add(node);
                    }
                    else if (node.DataNodeType == DataNodeType.ViewSnapshotUnsaved)
                    {
                        // Only one unsaved view snapshot is kept; a later one in the list replaces
                        // an earlier one.
                        viewSnapshots = node;
                    }
                    else
                    {
                        groupableNodes.Add(node);
                    }
                }
                else if (node.ShouldBePlacedLast)
                {
                    shouldBePlacedLast.Add(node);
                }
            }

            // The nodes to group go back under the record first, as before the first grouping, so
            // groups that look up a node's record (the frequency of the phase groups) find it.
            foreach (var node in groupableNodes)
            {
                node.Parent = singleRecordNode;
            }

            foreach (var node in notGroupableNodes)
            {
                node.Parent = null;
            }

            foreach (var node in shouldBePlacedLast)
            {
                // Place-last nodes are detached now and reattached only after the new groups are
                // in place.
                node.Parent = null;
            }

            singleRecordNode.HiddenNodes.Clear(); // release all hidden nodes
            NodeGroupManager groupManager = new NodeGroupManager(_groupBy, singleRecordNode);
            groupManager.CreateGroups(groupableNodes);
            List<DataNode> newNodeGroups = groupManager.GetGroupNodes();
            if (viewSnapshots != null)
            {
                // The unsaved snapshot is inserted first into the first ViewSnapshotsGroup that
                // was created.
                foreach (var node in newNodeGroups)
                {
                    if (node is ViewSnapshotsGroup)
                    {
                        node.DataNodes.Insert(0, viewSnapshots);
                        break;
                    }
                }
            }

            foreach (var node in newNodeGroups)
            {
                node.Parent = singleRecordNode;
            }

            foreach (var node in newNodeGroups)
            {
                // The cast requires the record node's ActualData to be a PQDataSingleRecord;
                // node.Parent is the record node, set in the loop just above.
                if (((PQDataSingleRecord) node.Parent.ActualData).PQRecordProperties.ActualInstrumentUsed
                    .Family == Family.HarmonicAnalysers9100)
                {
                    // For HarmonicAnalysers9100 instruments, the other-nodes group is hidden
                    // whatever GroupOptions say, and its checked nodes are unchecked first.
                    if (node is OtherNodesGroupNode)
                    {
                        foreach (DataNode n in node.GetCheckedNodes())
                        {
                            n.CheckState = ChkState.Unchecked;
                        }

                        singleRecordNode.HideChildNode(node);
                    }

                    // The battery group is hidden only for this family, and only when
                    // BatteryDependantNodes is set.
                    if ((_groupOptions & GroupOptions.BatteryDependantNodes) > 0)
                    {
                        if (node is BatteryInformationGroup)
                        {
                            foreach (DataNode n in node.GetCheckedNodes())
                            {
                                n.CheckState = ChkState.Unchecked;
                            }

                            singleRecordNode.HideChildNode(node);
                        }
                    }
                }
                else
                {
                    // Other families hide the other-nodes group only when OtherNodesAreGrouped is
                    // set; their battery groups stay visible.
                    if ((_groupOptions & GroupOptions.OtherNodesAreGrouped) > 0)
                    {
                        if (node is OtherNodesGroupNode)
                        {
                            // Check other group node is always hidden by default
                            foreach (DataNode n in node.GetCheckedNodes())
                            {
                                n.CheckState = ChkState.Unchecked;
                            }

                            singleRecordNode.HideChildNode(node);
                        }
                    }
                }
            }

            foreach (var node in shouldBePlacedLast)
            {
                // Reattached only after all new groups are attached and hidden.
                node.Parent = singleRecordNode;
            }
        }
    }
}
