using System.Linq;
using System.Xml.Linq;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel;

namespace Elsalix.PowerView.V3.Common.Xml
{
    /// <summary>
    /// Merges the serialized skeleton of a record (properties, settings, channels without data)
    /// with the streamed channels and time axis: the skeleton's PQChannels get the provider's
    /// channels with their measurement data and its PQTimeAxis the given axis. The channels are
    /// read from the provider while the result is written.
    /// </summary>
    public class SkeletonIntermediateMerger : ISkeletonIntermediateMerger
    {
        private readonly IXChannelProvider _channelProvider;
        private readonly XStreamingElement _timeAxis;
        private readonly string _skeletonPath;

        public SkeletonIntermediateMerger(IXChannelProvider channelProvider, XStreamingElement timeAxis, string skeletonPath)
        {
            _channelProvider = channelProvider;
            _timeAxis = timeAxis;
            _skeletonPath = skeletonPath;
        }

        public XStreamingElement Get()
        {
            return Copy(XElement.Load(_skeletonPath));
        }

        private XStreamingElement Copy(XElement element)
        {
            return new XStreamingElement(element.Name, element.Attributes(), element.Nodes().Select(Merge));
        }

        private object Merge(XNode node)
        {
            var element = node as XElement;
            if (element == null)
            {
                return node;
            }
            if (element.Name == Serializers.PQNamesepace + "PQTimeAxis")
            {
                return _timeAxis;
            }
            if (element.Name == Serializers.PQNamesepace + "PQChannels")
            {
                return new XStreamingElement(element.Name, element.Attributes(), _channelProvider.GetXElements());
            }
            var holdsMergedPart = element.Descendants().Any(d => d.Name == Serializers.PQNamesepace + "PQTimeAxis"
                                                                 || d.Name == Serializers.PQNamesepace + "PQChannels");
            return holdsMergedPart ? Copy(element) : element;
        }
    }
}
