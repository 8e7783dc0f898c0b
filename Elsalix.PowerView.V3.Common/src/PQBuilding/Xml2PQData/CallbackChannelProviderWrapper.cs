/*
 * Passes channel filtering straight through to an XChannelProvider. It wraps that provider's XML
 * element sequence in a CallbackDecorator, which is given the total channel count and the progress
 * callback.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData
{
    public class CallbackChannelProviderWrapper : IXChannelProvider, IFilteredPQChannelList
    {
        private readonly int _totalChannels;
        private readonly Action<CallbackDecorator<XStreamingElement>.ProgressInfo> _callback;
        private readonly XChannelProvider _decorated;
        public CallbackChannelProviderWrapper(XChannelProvider decorated,int totalChannels, Action<CallbackDecorator<XStreamingElement>.ProgressInfo> callback)
        {
            _decorated = decorated;
            _totalChannels = totalChannels;
            _callback = callback;
        }
        public IEnumerable<PQChannel> GetFilteredChannels()
        {
            return _decorated.GetFilteredChannels();
        }

        public IEnumerable<XStreamingElement> GetXElements()
        {
            // Each call creates a new decorator over a fresh GetXElements sequence. _totalChannels
            // is passed as given and is not checked against the actual element count.
            return new CallbackDecorator<XStreamingElement>(_decorated.GetXElements(), _totalChannels, _callback);
        }
    }
}
