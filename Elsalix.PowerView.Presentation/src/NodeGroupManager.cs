/*
 * Sorts a record's data nodes into a fixed set of groups chosen by grouping criterion and returns
 * the non-empty ones. The constructor picks a provider and asks it for empty groups. CreateGroups
 * then offers each node to the groups in list order: the first group whose CanAcceptNode returns
 * true receives it through AddToGroup, and unmatched nodes are kept aside. GetGroupNodes must come
 * after CreateGroups, because it prunes empty subgroups and adds a final group of the leftover
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class NodeGroupManager
    {
        /// <summary>
        /// Top-level groups in priority order, as returned by the provider.
        /// </summary>
        private readonly List<GroupNode> _nodeGroups;
        /// <summary>
        /// Nodes that no group accepted.
        /// </summary>
        private readonly List<DataNode> _otherNodes;
        protected virtual void SortDataNodes(List<DataNode> dataNodesList)
        {
            dataNodesList.Sort(new CompareByQuantityGroupingOrder());
        }

        /// <summary>
        /// CanAcceptNode and AddToGroup are called back to back for the same group. Composite
        /// groups need this, because CanAcceptNode records the child that AddToGroup then uses.
        /// </summary>
        private void AppendToAppropriateGroup(DataNode dataNode)
        {
            foreach (GroupNode group in _nodeGroups)
            {
                if (group.CanAcceptNode(dataNode))
                {
                    group.AddToGroup(dataNode);
                    return;
                }
            }

            _otherNodes.Add(dataNode);
        }

        public NodeGroupManager(GroupCriteria groupCriteria, DataNode recordNode)
        {
            INodeGroupProvider groupProvider = CreateGroupProvider(groupCriteria, recordNode);
            // Family and measurement method come from the record's properties. The cast requires
            // ActualData to be a PQDataSingleRecord.
            _nodeGroups = groupProvider.CreateEmptyNodeGroups(
                ((PQDataSingleRecord) recordNode.ActualData).PQRecordProperties.ActualInstrumentUsed.Family,
                ((PQDataSingleRecord) recordNode.ActualData).PQRecordProperties.ActualSettingsUsed.PowerMeasurementMethod);
            _otherNodes = new List<DataNode>();
        }

        private static INodeGroupProvider CreateGroupProvider(GroupCriteria groupCriteria, DataNode recordNode)
        {
            switch (groupCriteria)
            {
                case GroupCriteria.Phase:
                    return new GroupByPhaseManager(recordNode);

                case GroupCriteria.Quantity:
                    {
                        // Waveform records get the fixed waveform group set; other records get the
                        // record-specific quantity groups.
                        if (NodeType.IsNodeTypeRecordWf(recordNode.DataNodeType))
                        { return new WaveformGroupByQuantityManager(); }
                        else
                        { return new GroupByQuantityManager(recordNode); }
                    }
                default:
                    // Any criterion other than Phase or Quantity throws.
                    throw new NotImplementedException();
            }
        }

        public List<DataNode> GetGroupNodes()
        {
            List<DataNode> retVal = new List<DataNode>();

            foreach (GroupNode node in _nodeGroups)
            {
                // Groups with no data anywhere below them are left out entirely.
                if (node.HasDataChildren)
                {
                    node.RemoveEmptyGroupNodes(); // must be done before adding to brother node
                    retVal.Add(node);
                }
            }
            if (_otherNodes.Count > 0)
            {
                OtherNodesGroupNode othersNode = new OtherNodesGroupNode();
                // Leftover nodes are listed in order of their text.
                othersNode.AddNodes(_otherNodes.OrderBy(x => x.Text));
                retVal.Add(othersNode);
            }

            return retVal;
           
        }

        public void CreateGroups(List<DataNode> dataNodesList)
        {
            // Sorts the caller's list in place; the resulting order decides which node reaches a
            // group first.
            dataNodesList.Sort(new CompareByQuantityGroupingOrder());
            foreach (DataNode dataNode in dataNodesList)
            {
                AppendToAppropriateGroup(dataNode);
            }
        }
    }
}
