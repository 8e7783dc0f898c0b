/*
 * Finds the sibling transient record whose inrush trigger time equals the given trigger time
 * exactly. The last such sibling in order is returned, or null when none matches.
 */
using System;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class ApplicableTransientProvider : IDependentRecordProvider
    {
        private readonly DataNode _record;

        public ApplicableTransientProvider(DataNode record)
        {
            _record = record;
        }

        protected DataNodeType DataNodeType
        {
            get { return DataNodeType.RecordTransient; }
        }

        public DataNode GetRecord(DateTime triggerTime)
        {
            DataNode result = null;
            foreach (DataNode dataNode in _record.Parent.DataNodes)
            {
                // The type must be equal, not just share a flag, before the record's trigger time
                // is compared.
                if (dataNode.DataNodeType == DataNodeType
                    && triggerTime == ((Elsalix.PowerView.PQ.PQDataSingleRecord) dataNode.ActualData).PQRecordProperties.InrushTriggerTime)
                {
                    result = dataNode;
                }
            }

            return result;
        }
    }
}
