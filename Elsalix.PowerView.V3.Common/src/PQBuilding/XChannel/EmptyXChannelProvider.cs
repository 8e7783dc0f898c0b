/*
 * Provides a channel source that always yields no channels and no XML elements.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    
    public class EmptyXChannelProvider : IXChannelProvider, IFilteredPQChannelList
    {
        public IEnumerable<PQChannel> GetFilteredChannels()
        {
            return Enumerable.Empty<PQChannel>();
        }

        public IEnumerable<XStreamingElement> GetXElements()
        {
            return Enumerable.Empty<XStreamingElement>();
        }
    }

}
