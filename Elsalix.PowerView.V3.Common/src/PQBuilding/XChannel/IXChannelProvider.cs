/*
 * Extends IFilteredPQChannelList with a method yielding a sequence of XStreamingElement objects.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public interface IXChannelProvider : IFilteredPQChannelList
    {
        IEnumerable<XStreamingElement> GetXElements();
    }
}
