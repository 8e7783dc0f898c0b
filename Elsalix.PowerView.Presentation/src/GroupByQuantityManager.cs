/*
 * Supplies the empty quantity groups for a non-waveform record by handing the record to a
 * GroupFactory built from it.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class GroupByQuantityManager : INodeGroupProvider
    {
        private readonly DataNode _recordNode;
        private readonly GroupFactory _groupFactory;

        public GroupByQuantityManager(DataNode recordNode)
        {
            _recordNode = recordNode;
            // The factory keeps the record's power measurement method for PowerEnergyGroupFactory.
            // The cast requires ActualData to be a PQDataSingleRecord.
            _groupFactory = new GroupFactory(((PQDataSingleRecord) recordNode.ActualData).PQRecordProperties.ActualSettingsUsed.PowerMeasurementMethod);
        }

        public List<GroupNode> CreateEmptyNodeGroups(Family instFamily, PowerMeasurementMethodEnum measrMethod)
        {
            return _groupFactory.Get(_recordNode);
        }
    }
}
