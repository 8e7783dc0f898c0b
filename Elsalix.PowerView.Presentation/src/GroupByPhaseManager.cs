/*
 * Builds the top-level node groups for arranging a record's data by phase line, in this order: a
 * snapshots group, one phase-line group each for phases 1, 2, 3 and 0, then a totals group.
 * CreateEmptyNodeGroups must run first. It stores the instrument family that the child-list
 * helpers read when choosing between PV and regular energy and symmetry groups. Each phase-line
 * group gets its own freshly built child list and a predicate that accepts frequency nodes on any
 * phase. The power measurement method for those choices comes from the record node's actual
 * settings.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// Provides node groups that arrange data nodes by phase line,
    /// together with a snapshots group and a totals group.
    /// </summary>
    public class GroupByPhaseManager : INodeGroupProvider
    {
        /// <summary>
        /// Set by CreateEmptyNodeGroups and then read by GetTotalsNodes and GetPhaseNodes.
        /// </summary>
        private  PQ.Family _currRecordFamily;
        /// <summary>
        /// The record node whose ActualData the helpers cast directly to PQDataSingleRecord, so any
        /// other data type throws InvalidCastException.
        /// </summary>
        private readonly DataNode _recordNode;

// Constructor
        public GroupByPhaseManager(DataNode dataNode)
        {
            _recordNode = dataNode;
        }

        #region Class members
        public List<GroupNode> CreateEmptyNodeGroups(Family instFamily, PowerMeasurementMethodEnum measrMethod)
        {
            // Stored before any helper call, because the helpers below depend on it.
            _currRecordFamily = instFamily;

            List<GroupNode> nodeGroupCollection = new List<GroupNode>
            {
                new ViewSnapshotsGroup()
            };

            // setup group nodes for phase lines (1, 2, 3) and total group node (0)

            AddPhaseLineFrequencyGroupNode(nodeGroupCollection, 1);
            AddPhaseLineFrequencyGroupNode(nodeGroupCollection, 2);
            AddPhaseLineFrequencyGroupNode(nodeGroupCollection, 3);
            AddPhaseLineFrequencyGroupNode(nodeGroupCollection, 0);     // totals
            nodeGroupCollection.Add(new TotalsGroupNode(GetTotalsNodes()));
            


            return nodeGroupCollection;
        }

        private void AddPhaseLineFrequencyGroupNode(List<GroupNode> list, int phaseNumber)
        {
            // The predicate admits every frequency node regardless of its phase number or neutral
            // phase type.
            list.Add(new PhaseLineGroupNodeWithException(phaseNumber, GetPhaseNodes(phaseNumber), delegate(DataNode dataNode)
            {
                return dataNode.QuantityType == QuantityType.frequency;
            }));
        }

        private List<DataNode> GetTotalsNodes()
        {
            // The totals list holds a symmetry group and an energy group, both chosen by family,
            // plus a temperature group.
            List<DataNode> list = new List<DataNode>
                                  {
                                      new PVOrRegularProvider(((PQDataSingleRecord) _recordNode.ActualData).PQRecordProperties.ActualSettingsUsed.PowerMeasurementMethod).GetSymmetryGroup(_currRecordFamily),
                                      new PVOrRegularProvider (((PQDataSingleRecord) _recordNode.ActualData).PQRecordProperties.ActualSettingsUsed.PowerMeasurementMethod).GetEnergyGroup(_currRecordFamily),
                                      new TemperatureGroup()
                                  };
            return list;
        }

        /// <summary>
        /// Called once per phase line, so each phase-line group gets its own child instances rather
        /// than shared ones.
        /// </summary>
        private List<DataNode> GetPhaseNodes(int phaseNo)
        {
            List<DataNode> list = new List<DataNode>
                                  {
                                      new UIFPhaseGroup(phaseNo),
                                      new FlickerGroup(),
                                      new PVOrRegularProvider (((PQDataSingleRecord) _recordNode.ActualData).PQRecordProperties.ActualSettingsUsed.PowerMeasurementMethod).GetEnergyGroup(_currRecordFamily),
                                      new HarmonicTHDPhaseGroup(),
                                      new InterHarmonicTHDPhaseGroup(),
                                      new SignalingGroup()
                                  };
            return list;
        }

        #endregion
    }
}
