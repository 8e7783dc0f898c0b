/*
 * Produces one streaming XML element per channel map. Each element is built from the channel's own
 * element, with one child per measurement supplied by the injected measurement builder. The class
 * also lists the channels for filtering. Both methods go through the channel maps again on every
 * call, and GetXElements builds lazily, one channel per step of the caller's iteration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public class XChannelProvider : IXChannelProvider, IFilteredPQChannelList
    {
        private IEnumerable<IChannelMapContainer> PQChannelMaps { get; set; }

        private readonly IMeasurementBuilder _measurementBuilder;

        public XChannelProvider(IEnumerable<IChannelMapContainer> pqChannelMaps, 
                                IMeasurementBuilder measurementBuilder )
        {
            PQChannelMaps = pqChannelMaps;
            _measurementBuilder = measurementBuilder;
        }

        public IEnumerable<XStreamingElement> GetXElements()
        {
            foreach (var channelMap in PQChannelMaps)
            {
                var xPQChannel = channelMap.PQChannel.AsXStreamingElement();
                foreach (var measurementMapContainer in channelMap.Measurements)
                {
                    var xMeasurement = _measurementBuilder.Build(measurementMapContainer);
                    xPQChannel.Add(xMeasurement);
                }

                // A channel is yielded only after all its measurements are added, so the caller
                // always receives a complete channel element.
                yield return xPQChannel;
            }
        }

        public IEnumerable<PQChannel> GetFilteredChannels()
        {
            return PQChannelMaps.Select(x => x.PQChannel);
        }
    }
}
