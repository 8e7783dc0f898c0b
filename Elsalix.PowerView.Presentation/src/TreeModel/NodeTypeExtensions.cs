/*
 * Classifies DataNodeType values for tree handling. The record and group tests check bit overlap
 * with a filter mask, the record-IP test adds exact-value exclusions to the record test, and the
 * remaining tests compare for equality with a single member.
 */
namespace Elsalix.PowerView.Presentation.TreeModel
{
    public static class NodeTypeExtensions
    {
        /// <summary>
        /// True when any bit of the value lies in RecordFilter, so a combined flag value also
        /// counts as a record.
        /// </summary>
        public static bool IsNodeTypeRecord(this DataNodeType dataNodeType)
        {
            return ((dataNodeType & DataNodeType.RecordFilter) > 0);
        }

        /// <summary>
        /// A record type other than the waveform, long waveform, transient, both inrush kinds and
        /// emeter types. The exclusions compare whole values, so a combined flag value that
        /// includes one of those bits along with another record bit still passes.
        /// </summary>
        public static bool IsNodeTypeRecordIp(this DataNodeType dataNodeType)
        {
            return IsNodeTypeRecord(dataNodeType) && 
                dataNodeType != DataNodeType.RecordWaveform &&
                dataNodeType != DataNodeType.RecordLongWaveform &&
                dataNodeType != DataNodeType.RecordTransient &&
                dataNodeType != DataNodeType.RecordInrush &&
                dataNodeType != DataNodeType.RecordInrushXt &&
                dataNodeType != DataNodeType.RecordEmeter;
        }

        /// <summary>
        /// Accepts either inrush variant. IsNodeTypeRecordIp excludes both of them.
        /// </summary>
        public static bool IsNodeTypeRecordIpInrush(this DataNodeType dataNodeType)
        {
            return (dataNodeType == DataNodeType.RecordInrush || dataNodeType == DataNodeType.RecordInrushXt);
        }

        public static bool IsNodeTypeRecordWf(this DataNodeType dataNodeType)
        {
            return (dataNodeType == DataNodeType.RecordWaveform);
        }

        public static bool IsNodeTypeRecordLongWf(this DataNodeType dataNodeType)
        {
            return (dataNodeType == DataNodeType.RecordLongWaveform);
        }

        public static bool IsNodeTypeTransient(this DataNodeType dataNodeType)
        {
            return (dataNodeType == DataNodeType.RecordTransient);
        }

        public static bool IsNodeTypeEmeter(this DataNodeType dataNodeType)
        {
            return (dataNodeType == DataNodeType.RecordEmeter);
        }

        public static bool IsNodeTypeSite(this DataNodeType dataNodeType)
        {
            return (dataNodeType == DataNodeType.Site);
        }

        public static bool IsNodeTypeSubSite(this DataNodeType dataNodeType)
        {
            return (dataNodeType == DataNodeType.SubSite);
        }

        /// <summary>
        /// Uses bit overlap with GroupFilter, like IsNodeTypeRecord, rather than an exact
        /// comparison.
        /// </summary>
        public static bool IsNodeTypeGroup(this DataNodeType dataNodeType)
        {
            return ((dataNodeType & DataNodeType.GroupFilter) > 0);
        }
    }
}
