/*
 * Builds the ordered list of empty top-level groups for a record's quantity view. Get reads the
 * instrument family from the record. InspectorPlus records get the standard list, plus an
 * EvmenoGroup appended last when the record is a power-frequency test. Every other family gets the
 * standard list alone. The list order is the matching priority that NodeGroupManager uses.
 */
using System.Collections.Generic;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class GroupFactory
    {
        private readonly PowerMeasurementMethodEnum _measurementMethod;

        public GroupFactory(PowerMeasurementMethodEnum measurementMethod)
        { _measurementMethod = measurementMethod; }

        public List<GroupNode> Get(DataNode recordNode)
        {
            Family family = ((PQDataSingleRecord) recordNode.ActualData).PQRecordProperties.ActualInstrumentUsed.Family;
            if (family == Family.InspectorPlus)
            return GetPVGroupNodes(recordNode, family);
            return GetPQGroupNodes(family);
        }

        private List<GroupNode> GetPQGroupNodes(Family instFamily)
        {
            PowerEnergyGroupFactory powerEnergyFactory = new PowerEnergyGroupFactory(_measurementMethod);
            SymmetryGroupFactory symmetryFactory = new SymmetryGroupFactory();
            // Order matters because NodeGroupManager hands each node to the first group that
            // accepts it. For example, a VoltageTHD channel reaches HarmonicsTHDGroup's THD leaf
            // before InterHarmonicsTHDGroup is asked.
            return new List<GroupNode>
            {
                new ViewSnapshotsGroup(),                
                new UIFGroup(),
                powerEnergyFactory.GetGroup(instFamily),
                new FlickerGroup()
                , new HarmonicsTHDGroup(),                
                new InterHarmonicsTHDGroup(),
                symmetryFactory.GetGroup(instFamily), 
                new SignalingGroup()
                , new TemperatureGroup()
            };
        }

        private List<GroupNode> GetPVGroupNodes(DataNode recordNode, Family instFamily)
        {
            PQDataSingleRecord record = recordNode.ActualData as PQDataSingleRecord;
            List<GroupNode> nodes = GetPQGroupNodes(instFamily);

            if (record.PQRecordProperties.MainType == RecordMainType.PowerFrequenceyTest)
            {
                // Appended after TemperatureGroup, so it receives only nodes that no earlier group
                // accepted.
                nodes.Add(new EvmenoGroup());
            }

            return nodes;
        }
    }
}
