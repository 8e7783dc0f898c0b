/*
 * Reports enumeration progress for a wrapped channel provider, passing its filtered channels
 * through unchanged. Each XML element yielded bumps a counter and, when a callback is set, reports
 * the finished fraction of the analysis info's channel total.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public class XChannelProviderCallBackDecorator : IXChannelProvider, IFilteredPQChannelList
    {
        private readonly IXChannelProvider _decorated;
        private readonly int _totalChannels;
        private int _channelsEnumerated;
        private readonly Action<ProgressUpdatedEventArgs> _callback;

        public XChannelProviderCallBackDecorator(IXChannelProvider decorated, RecordAnalysisInfo info, Action<ProgressUpdatedEventArgs> callback)
        {
            _decorated = decorated;
            _totalChannels = info.TotalChannels;
            _callback = callback;
        }

        IEnumerable<Elsalix.PowerView.PQ.PQChannel> IFilteredPQChannelList.GetFilteredChannels()
        {
            return _decorated.GetFilteredChannels();
        }

        public IEnumerable<XStreamingElement> GetXElements()
        {
            // Runs on the first MoveNext rather than at the call, so every enumeration restarts at
            // zero.
            ResetProgress();

            foreach (XStreamingElement element in _decorated.GetXElements())
            {
                yield return element;

                // Runs only when the consumer requests the next element.
                IncrementInvokeCallback();
            }
        }

        private void ResetProgress()
        {
            _channelsEnumerated = 0;
        }

        private void IncrementInvokeCallback()
        {
            _channelsEnumerated++;

            if (_callback != null)
            {
                // For example, 3 of 12 channels gives 0.25; the float cast prevents integer
                // truncation to 0.
                _callback.Invoke(new ProgressUpdatedEventArgs(_channelsEnumerated / (float)_totalChannels, _totalChannels, _channelsEnumerated));
            }
        }
    }
}
