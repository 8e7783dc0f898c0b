/*
 * Rebuilds the group nodes beneath the record nodes of a tree model. GroupModel walks the sibling
 * chain from the root's first child and passes each record node, whether directly below or below a
 * sub-site, to GroupSingleRecordNode. That method collects the record's children and the children
 * of its hidden nodes, and detaches existing group nodes and place-last nodes. A NodeGroupManager
 * built from the stored criteria then creates new groups, which are parented to the record before
 * the place-last nodes are re-attached. The options flags decide whether the other-nodes group is
 * unchecked and hidden.
 */
using System.Collections.Generic;

using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Sets Parent information of nodes
    /// </summary>
    public class NodeGrouping
    {
        #region Members

        private readonly GroupCriteria _groupBy;
        private readonly GroupOptions _groupOptions;

        #endregion

        public GroupCriteria GroupCriteria
        {
            get
            {
                return _groupBy;
            }
        }

        public GroupOptions GroupOptions
        {
            get
            {
                return _groupOptions;
            }
        }

        public NodeGrouping(GroupCriteria groupBy, GroupOptions groupOptions)
        {
            _groupBy = groupBy;
            _groupOptions = groupOptions;
        }

        #region Methods

        /// <summary>
        /// Sets the Parents nodes for groups into given Model
        /// </summary>
        /// <param name="model"></param>
        public void GroupModel(TreeModel model)
        {
            var currentNode = model.Root;

            // A root without children leaves nothing to group.
            if (!currentNode.HasChildren)
            {
                return;
            }

            // Iteration starts at the root's first child and follows NextNode, so only that node
            // and its chain of next nodes are visited.
            currentNode = currentNode.DataNodes[0];

            while (currentNode != null)
            {
                // Sub-site children are checked first; only nodes without them are treated as
                // holding record nodes directly.
                if (currentNode.HasSubSiteChildren)
                {
                    foreach (var subSiteNode in currentNode.DataNodes)
                    {
                        foreach (var recordNode in subSiteNode.DataNodes)
                        {
                            GroupSingleRecordNode(recordNode);
                        }
                    }
                }
                else if (currentNode.HasRecordChildren)
                {
                    foreach (var recordNode in currentNode.DataNodes)
                    {
                        GroupSingleRecordNode(recordNode);
                    }
                }

                currentNode = currentNode.NextNode;
            }
        }

        public void GroupSingleRecordNode(DataNode singleRecordNode)
        {
            var parentsOfGroups = new List<DataNode>();
            var dataNodesToGroup = new List<DataNode>();
            var nodesToPlaceLast = new List<DataNode>();
            // Works on a new list, so later Parent changes and the clearing of HiddenNodes do not
            // alter the set being classified.
            var startNodes = new List<DataNode>(singleRecordNode.GetAllChildren());
            
            foreach (var hiddenNode in singleRecordNode.HiddenNodes)
            {
                var hiddenNodesEnumerable = hiddenNode.GetAllChildren();
                startNodes.AddRange(hiddenNodesEnumerable);
            }

            DataNode viewSnapshotsUnsaved = null;

            foreach (var dataNode in startNodes)
            {
                // Separately grouped nodes never reach the group manager; only those flagged to be
                // placed last are detached and re-attached at the end, and the others keep their
                // current parent.
                if (dataNode.MustGroupSeparately)
                {
                    if (dataNode.ShouldBePlacedLast)
                    {
                        nodesToPlaceLast.Add(dataNode);
                    }
                    continue;
                }

                // Existing group nodes are detached below instead of being regrouped, so the
                // manager builds fresh groups from the plain nodes.
                if (NodeType.IsNodeTypeGroup(dataNode.DataNodeType))
                {
                    parentsOfGroups.Add(dataNode);
                    continue;
                }

                // keep only one "New snapshot" node
                if (dataNode.DataNodeType == DataNodeType.ViewSnapshotUnsaved)
                {
                    // When several unsaved snapshot nodes exist, the last one seen is kept and the
                    // others are neither grouped nor re-attached here.
                    viewSnapshotsUnsaved = dataNode;
                    continue;
                }
                
                dataNodesToGroup.Add(dataNode);
            }

            foreach (var parent in parentsOfGroups)
            {
                parent.Parent = null;
            }
            foreach (var lastNode in nodesToPlaceLast)
            {
                lastNode.Parent = null;
            }

            // The hidden nodes' children were already gathered above, so the list is emptied
            // before the new grouping can hide nodes again.
            singleRecordNode.HiddenNodes.Clear();

            var groupingManager = new NodeGroupManager(_groupBy, singleRecordNode);
            
            groupingManager.CreateGroups(dataNodesToGroup);

            var groupNodes = groupingManager.GetGroupNodes();

            if (viewSnapshotsUnsaved != null)
            {
                foreach (var groupNode in groupNodes)
                {
                    // The unsaved snapshot is inserted at the front of the first
                    // ViewSnapshotsGroup only.
                    if (groupNode is ViewSnapshotsGroup)
                    {
                        groupNode.DataNodes.Insert(0, viewSnapshotsUnsaved);
                        break;
                    }
                }
            }

            foreach (var node in groupNodes)
            {
                node.Parent = singleRecordNode;
            }

            //For offline PQ application: group other to "Others" group node and hide it
			if ((_groupOptions & GroupOptions.GroupOtherNode) > 0)
			{
                foreach (var node in groupNodes)
				{
					if (node is OtherNodesGroupNode)
					{
						// Checked nodes inside the other-nodes group are unchecked before the
						// group is hidden, so nothing hidden remains checked.
						foreach (var checkedNode in node.GetCheckedNodes())
						{
							checkedNode.CheckState = ChkState.Unchecked;
						}

						singleRecordNode.HideChildNode(node);
					}
				}
			}

            // Place-last nodes get their parent back only after every new group node has been
            // parented to the record.
            foreach (var orphanNode in nodesToPlaceLast)
            {
                orphanNode.Parent = singleRecordNode;
            }
        }

        #endregion
    }
}
