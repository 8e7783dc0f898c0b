using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.WaveformRecord
{
    public class PQRecordBuilder : IPQRecordBuilder
    {
        private readonly IFilteredPQChannelList _channels;

        public PQRecordBuilder(IFilteredPQChannelList channels)
        {
            _channels = channels;
        }

        /// <summary>
        /// Adds only the channels that pass the list's filter, in the order the list yields them.
        /// </summary>
        public void Initialize(PQRecord pqRecord)
        {
            foreach (var channel in _channels.GetFilteredChannels())
            {
                pqRecord.AddChannel(channel);
            }
        }
    }
}
