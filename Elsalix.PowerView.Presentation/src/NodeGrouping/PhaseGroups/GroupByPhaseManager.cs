/*
 * Builds the top-level groups for grouping by phase: view snapshots, then one line group per phase
 * number in the order 1, 2, 3, 0, then totals, temperature, battery and inverter groups. Each
 * phase group gets its own new set of subgroups. The power/energy and symmetry subgroups are
 * chosen by instrument family.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.PowerMeasurementMethod;
using Elsalix.PowerView.Presentation.TreeModel;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PhaseGroups
{
    public class GroupByPhaseManager : INodeGroupProvider
    {
        private Family _instrumentFamily;

        private readonly IPowerMeasurementMethod _method;

        public GroupByPhaseManager(IPowerMeasurementMethod method)
        {
            _method = method;
        }

        public List<GroupNode> CreateEmptyNodeGroups(Family instFamily)
        {
            // Stored first because GetTotalsNodes and GetPhaseNodes read it while the list is
            // being built.
            _instrumentFamily = instFamily;
            var list = new List<GroupNode>
            {
                new ViewSnapshotsGroup()
            };
            AddPhaseLineFrequencyGroupNode(list, 1);
            AddPhaseLineFrequencyGroupNode(list, 2);
            AddPhaseLineFrequencyGroupNode(list, 3);
            AddPhaseLineFrequencyGroupNode(list, 0);
            list.Add(new TotalsGroupNode(GetTotalsNodes()));
            list.Add(new TemperatureGroup());
            list.Add(new BatteryInformationGroup());
            list.Add(new InverterGroup());
            return list;
        }


        private void AddPhaseLineFrequencyGroupNode(ICollection<GroupNode> list, int phaseNumber)
        {
            // Frequency nodes skip the line group's phase check and go straight to its subgroups,
            // where UIFPhaseGroup accepts them only for the matching frequency sync phase. For
            // example, with sync phase 2, the frequency node lands under phase 2.
            list.Add(new PhaseLineGroupNodeWithException(phaseNumber, GetPhaseNodes(phaseNumber), 
                dataNode => dataNode.QuantityType == PQ.QuantityType.Frequency));
        }

        private IList<DataNode> GetTotalsNodes()
        {
            var prod = new PVOrRegularProvider(_method);
            var list = new List<DataNode>();
            list.Add(prod.GetSymmetryGroup(_instrumentFamily));
            list.Add(prod.GetPowerEnergyGroup(_instrumentFamily));
            return list;
        }

        private IList<DataNode> GetPhaseNodes(int phaseNo)
        {
            var list = new List<DataNode>();
            list.Add(new UIFPhaseGroup(phaseNo));
            list.Add(new FlickerGroup());
            list.Add(new PVOrRegularProvider(_method).GetPowerEnergyGroup(_instrumentFamily));
            list.Add(new HarmonicTHDPhaseGroup());
            list.Add(new InterHarmonicTHDPhaseGroup());
            list.Add(new SignallingGroup());
            return list;
        }
    }
}
