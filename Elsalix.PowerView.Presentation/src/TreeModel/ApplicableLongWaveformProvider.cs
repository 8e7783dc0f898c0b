/*
 * Searches the siblings of a given record node for the long-waveform record whose window contains
 * a start time. The window runs from the inrush trigger time to the actual stop time, with both
 * ends included. The last match in sibling order is returned, or null.
 */
using System;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class ApplicableLongWaveformProvider : IDependentRecordProvider
    {
        private readonly DataNode _record;

        public ApplicableLongWaveformProvider(DataNode record)
        {
            _record = record;
        }

        private DataNodeType DataNodeType
        {
            get { return DataNodeType.RecordLongWaveform; }
        }

        public DataNode GetRecord(DateTime start)
        {
            DataNode result = null;
            foreach (DataNode dataNode in _record.Parent.DataNodes)
            {
                // An exact type comparison, unlike the flag test used for inrush nodes.
                if (dataNode.DataNodeType == DataNodeType)
                {
                    var rec = (Elsalix.PowerView.PQ.PQDataSingleRecord) dataNode.ActualData;
                    if ((start >= rec.PQRecordProperties.InrushTriggerTime
                         && start <= rec.PQRecordProperties.ActualStopTime))
                    {
                        result = dataNode;
                    }
                }
            }

            return result;
        }
    }
}
