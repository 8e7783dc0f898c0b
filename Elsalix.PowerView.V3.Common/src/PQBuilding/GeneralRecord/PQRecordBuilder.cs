/*
 * Fills a record with channels: Initialize adds each channel that the filtered channel list
 * returns to the given PQRecord.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord
{
    public class PQRecordBuilder : IPQRecordBuilder
    {
        private readonly IFilteredPQChannelList _channelList;

        public PQRecordBuilder(IFilteredPQChannelList channelList)
        {
            _channelList = channelList;
        }

        public void Initialize(PQRecord pqRecord)
        {
            foreach (var y in _channelList.GetFilteredChannels())
            {
                pqRecord.AddChannel(y);
            }
        }
    }
}
