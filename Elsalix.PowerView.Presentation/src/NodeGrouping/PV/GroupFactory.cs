/*
 * Chooses the top-level quantity groups shown under a record node, based on the family of the
 * instrument that produced the record. Every family gets the same base list, in which the
 * power/energy and symmetry groups come from family-aware factories. The E_8 family also gets an
 * EVMENO group when the record's main type is EVMENO, followed by battery and inverter groups.
 * Each call creates new group objects.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups;
using Elsalix.PowerView.Presentation.PowerMeasurementMethod;
using Elsalix.PowerView.Presentation.TreeModel;
using UIfGroup = Elsalix.PowerView.Presentation.NodeGrouping.QuantityGroups.UIFGroup;

namespace Elsalix.PowerView.Presentation.NodeGrouping.PV
{
    public class GroupFactory
    {
        private readonly IPowerMeasurementMethod _measurementMethod;

        public GroupFactory(IPowerMeasurementMethod measurementMethod)
        {
            _measurementMethod = measurementMethod;
        }

        public List<GroupNode> Get(DataNode recordNode)
        {
            // The record node's data is cast directly to PQDataSingleRecord, so a node holding any
            // other data type throws InvalidCastException here.
            var instFamily = ((PQDataSingleRecord)recordNode.ActualData).PQRecordProperties.ActualInstrumentUsed.Family;
            if(instFamily != Family.E_8)
                return GetPqGroupNodes(instFamily);

            return GetPvGroupNodes(recordNode, instFamily);
        }

        private List<GroupNode> GetPqGroupNodes(Family instFamily)
        {
            var powerEnergyGroupFactory = new PowerEnergyGroupFactory(_measurementMethod);
            var symmetryGroupFactory = new SymmetryGroupFactory();

            var list = new List<GroupNode>
                {
                    new ViewSnapshotsGroup(),
                    new UIfGroup(),
                    powerEnergyGroupFactory.GetGroup(instFamily),
                    new FlickerGroup(),
                    new HarmonicsTHDGroup(),
                    new InterHarmonicsTHDGroup(),
                    symmetryGroupFactory.GetGroup(instFamily),
                    new SignallingGroup(),
                    new TemperatureGroup()
                };

            return list;
        }

        private List<GroupNode> GetPvGroupNodes(DataNode recordNode, Family instFamily)
        {
            var pqRecordNode = recordNode.ActualData as PQDataSingleRecord;
            var gNodes = GetPqGroupNodes(instFamily);

            // The 'as' cast above cannot yield null here, because Get has already hard-cast the
            // same data to this type.
            if (pqRecordNode.PQRecordProperties.MainType == RecordMainType.EVMENO)
                gNodes.Add(new EvmenoGroup());
            gNodes.Add(new BatteryInformationGroup());
            gNodes.Add(new InverterGroup());

            return gNodes;
        }
    }
}
