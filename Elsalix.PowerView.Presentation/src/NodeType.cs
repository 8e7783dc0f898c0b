using Elsalix.PowerView.Instrument.View;
using Elsalix.PowerView.Instrument.Setup;
using Elsalix.PowerView.Instrument;
using Elsalix.PowerView.Instrument.Events;
using Elsalix.PowerView.PQ;
using System.Windows.Forms;

namespace Elsalix.PowerView.Presentation
{
    /// <summary>
    /// DataNodeType extension class
    /// </summary>
    public static class NodeType
    {
        /// <summary>
        /// Provides if the provided data tree node type is record node type
        /// </summary>
        /// <param name="dataNodeType">data tree node type</param>
        public static bool IsNodeTypeRecord(DataNodeType dataNodeType)
        {
            // Any bit in the record mask counts as a record, so combined flag values also match.
            return (dataNodeType & DataNodeType.MaskNodeTypeRecord) > 0;
        }
        /// <summary>
        /// Provides if the provided data tree node type is record IP node type
        /// </summary>
        /// <param name="dataNodeType">data tree node type</param>
        public static bool IsNodeTypeRecordIp(DataNodeType dataNodeType)
        {
            // IP records are record types other than the four waveform, transient and inrush
            // kinds; any new record type not listed here counts as IP.
            return (IsNodeTypeRecord(dataNodeType) 
                && dataNodeType != DataNodeType.RecordWaveform
                && dataNodeType != DataNodeType.RecordLongWaveform
                && dataNodeType != DataNodeType.RecordTransient
                && dataNodeType != DataNodeType.RecordInrush);
        }

        public static bool IsNodeTypeRecordIpInrush(DataNodeType dataNodeType)
        {
            // Exact equality, so this holds only for the plain inrush value and not for values
            // with extra flags.
            return dataNodeType == DataNodeType.RecordInrush;
        }

        public static bool IsNodeTypeRecordWf(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.RecordWaveform;
        }

        public static bool IsNodeTypeSite(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.Site;
        }

        public static bool IsNodeTypeSubSite(DataNodeType dataNodeType)
        {
            return dataNodeType == DataNodeType.SubSite;
        }

        /// <summary>
        /// Provides if the provided data tree node type is group node type
        /// </summary>
        /// <param name="dataNodeType">data tree node type</param>
        public static bool IsNodeTypeGroup(DataNodeType dataNodeType)
        {
            // Like the record test, a single bit in the group mask is enough.
            return (dataNodeType & DataNodeType.MaskNodeTypeGroup) > 0;
        }
    }
}
