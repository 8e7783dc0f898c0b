/*
 * Copies each channel that passes the filter from the filtered channel list into a given PQRecord,
 * in the order the list yields them.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.V3.Common.Xml.TransientRecord;
using System.Reactive;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.V3.Common.Utils;
using v = Elsalix.PowerView.V3.Common.Xml.TransientRecord.v;

namespace Elsalix.PowerView.V3.Common.PQBuilding.TransientRecord
{
    public class PQRecordBuilder : IPQRecordBuilder
    {
        private readonly IFilteredPQChannelList _channels;

        public PQRecordBuilder(IFilteredPQChannelList channels)
        {
            this._channels = channels;
        }
        public void Initialize(PQRecord pqRecord)
        {
            // GetFilteredChannels is enumerated here, so the filter is applied at the moment
            // Initialize runs.
            foreach (var channel in _channels.GetFilteredChannels())
            {
                pqRecord.AddChannel(channel);
            }
        }
    }
}
