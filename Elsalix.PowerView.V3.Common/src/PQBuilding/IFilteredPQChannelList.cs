/*
 * Returns the filtered sequence of PQChannel items.
 */
using System.Collections.Generic;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding
{
    public interface IFilteredPQChannelList
    {
        IEnumerable<PQChannel> GetFilteredChannels();
    }
}
