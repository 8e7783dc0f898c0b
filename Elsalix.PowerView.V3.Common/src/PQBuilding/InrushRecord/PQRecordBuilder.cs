/*
 * Adds each channel from the filtered channel list to the record through AddChannel, in the order
 * GetFilteredChannels yields them, with no mapping call first.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.InrushRecord
{
    public class PQRecordBuilder : IPQRecordBuilder
    {
        private readonly IFilteredPQChannelList _channels;

        public PQRecordBuilder(IFilteredPQChannelList channels)
        {
            _channels = channels;
        }

        public void Initialize(PQRecord pqRecord)
        {
            foreach (var channel in _channels.GetFilteredChannels())
            {
                pqRecord.AddChannel(channel);
            }
        }
    }
}
