/*
 * Sorts a record's data nodes into a tree of groups. The constructor picks a provider from the
 * grouping criteria and the record's power measurement method, and the provider builds the empty
 * top-level groups for the instrument family. CreateGroups then places each node in the first
 * top-level group that accepts it and collects the rest. GetGroupNodes returns the non-empty
 * groups, pruned, followed by one extra group holding the rest.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.Presentation.NodeGrouping.PhaseGroups;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.PowerMeasurementMethod;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping
{
    public class NodeGroupManager
    {
        private readonly List<GroupNode> _nodeGroups;
        private readonly List<DataNode> _otherNodes = new List<DataNode>();
        private readonly PowerMeasurementMethodProvider _methodProvider = new PowerMeasurementMethodProvider();


        public NodeGroupManager(GroupCriteria groupCriteria, DataNode recordNode)
        {
            INodeGroupProvider nodeGroupProvider = CreateGroupProvider(groupCriteria, recordNode);
            // The record node's data must be a PQDataSingleRecord, otherwise the cast throws.
            Family family = ((PQDataSingleRecord)recordNode.ActualData).PQRecordProperties.ActualInstrumentUsed.Family;
            _nodeGroups = nodeGroupProvider.CreateEmptyNodeGroups(family);
        }

        private INodeGroupProvider CreateGroupProvider(GroupCriteria groupCriteria, DataNode recordNode)
        {
            var method = _methodProvider.GetMethod(((PQDataSingleRecord)recordNode.ActualData).PQRecordProperties.ActualSettingsUsed.PowerMeasurementMethod);
            switch (groupCriteria)
            {
                case GroupCriteria.Phase:
                    return new GroupByPhaseManager(method);
                case GroupCriteria.Quantity:
                    // Waveform records grouped by quantity use a provider that receives neither
                    // the record nor the measurement method.
                    if (recordNode.DataNodeType.IsNodeTypeRecordWf())
                    {
                        return new WaveformGroupByQuantityManager();
                    }
                    return new GroupByQuantityManager(recordNode, method);
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(groupCriteria));
            }
        }

        public List<DataNode> GetGroupNodes()
        {
            List<DataNode> result = new List<DataNode>();
            // Top-level groups with no data anywhere beneath them are left out, and each kept
            // group has its empty subgroups removed before it is returned.
            foreach (GroupNode group in _nodeGroups.Where(nodeGroup => nodeGroup.HasDataChildren))
            {
                group.RemoveEmptyGroupNodes();
                result.Add(group);
            }
            if (_otherNodes.Count == 0) return result;
            OtherNodesGroupNode otherNodesGroupNode = new OtherNodesGroupNode();
            otherNodesGroupNode.AddNodes(_otherNodes.OrderBy(x=>x.Text));
            result.Add(otherNodesGroupNode);
            return result;
        }

        public void CreateGroups(List<DataNode> dataNodesList)
        {
            // Sorts the caller's list in place. Nodes therefore reach the groups in
            // quantity-priority order, which also fixes the order of children within each group.
            dataNodesList.Sort(new CompareByQuantityGroupingOrder());
            foreach (DataNode dataNode in dataNodesList)
            {
                AppendToAppropriateGroup(dataNode);
            }
        }


        private void AppendToAppropriateGroup(DataNode dataNode)
        {
            // Where is lazy, so CanAcceptNode runs right before AddToGroup for the same node and
            // records the destination that MultipleGroupNodeGroup needs. Only the first accepting
            // group gets the node, so the provider's list order decides when several groups would
            // accept it.
            foreach (GroupNode nodeGroup in _nodeGroups.Where(nodeGroup => nodeGroup.CanAcceptNode(dataNode)))
            {
                nodeGroup.AddToGroup(dataNode);
                return;
            }
            _otherNodes.Add(dataNode);
        }

    }
}
