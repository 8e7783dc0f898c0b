/*
 * Finds, among a fixed set of parent nodes, the inrush record whose window contains a given time.
 * A node qualifies if it carries either inrush flag. Its window runs from the record's inrush
 * trigger time to its actual stop time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Itenso.TimePeriod;

namespace Elsalix.PowerView.Presentation.TreeModel
{
    public class ApplicableInrushProvider : IDependentRecordProvider
    {
        private readonly IEnumerable<DataNode> _parentNodes;

        public ApplicableInrushProvider(IEnumerable<DataNode> parentNodes)
        {
            _parentNodes = parentNodes;
        }

        private static DataNodeType DataNodeType
        {
            get { return DataNodeType.RecordInrush | DataNodeType.RecordInrushXt; }
        }

        public DataNode GetRecord(DateTime start)
        {
            DataNode result = null;
            // There is no early exit, so when several windows contain the time the last matching
            // node in enumeration order wins. The result is null when none matches.
            foreach (DataNode dataNode in _parentNodes)
            {
                if ((dataNode.DataNodeType & DataNodeType) != 0)
                {
                    var rec = (Elsalix.PowerView.PQ.PQDataSingleRecord) dataNode.ActualData;
                    TimeRange inrushRange = new TimeRange
                        (rec.PQRecordProperties.InrushTriggerTime, rec.PQRecordProperties.ActualStopTime);
                    if (inrushRange.HasInside(start))
                    {
                        result = dataNode;
                    }
                }
            }

            return result;
        }
    }
}
