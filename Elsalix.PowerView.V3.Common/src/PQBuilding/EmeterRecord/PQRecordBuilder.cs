/*
 * Fills a record's scalar collection from a value factory, calling Map first so the values exist,
 * then adding each one in the factory's order.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.EmeterRecord
{
    public class PQRecordBuilder : IPQRecordBuilder
    {
        private readonly IValueFactory<ScalarValue> _channels;

        public PQRecordBuilder(IValueFactory<ScalarValue> channelListFilter)
        {
            _channels = channelListFilter;
        }

        public void Initialize(PQRecord pqRecord)
        {
            _channels.Map();

            foreach (var channel in _channels.GetFilteredValues())
            {
                pqRecord.PQAllScalars.Add(channel);
            }
        }
    }
}
