/*
 * Exposes only the channel map containers whose quantity info the filter does not exclude. The
 * filter runs lazily on every enumeration, so changes in the source or the filter show in the next
 * pass. The filtered channels come from the same filtered sequence.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.ScalarProcessors.Filters;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    
    public class FilteredPQChannelMaps : IEnumerable<IChannelMapContainer>, IFilteredPQChannelList
    {
        #region private variable

        private readonly IFilter<QuantityInfo> _filter;
        private readonly IEnumerable<IChannelMapContainer> _channels;

        #endregion


        public FilteredPQChannelMaps(IFilter<QuantityInfo> filter, IEnumerable<IChannelMapContainer> channels)
        {
            _filter = filter;
            _channels = channels;
        }

        public IEnumerator<IChannelMapContainer> GetEnumerator()
        {
            // Uses Where, so nothing is evaluated until the returned enumerator is advanced.
            return _channels
                .Where(channel => !_filter.ShouldBeExcluded(channel.PQChannel.QuantityInfo))
                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerable<PQChannel> GetFilteredChannels()
        {
            // Enumerates this instance, so the same filter applies.
            return this.Select(x => x.PQChannel);
        }
    }

}
