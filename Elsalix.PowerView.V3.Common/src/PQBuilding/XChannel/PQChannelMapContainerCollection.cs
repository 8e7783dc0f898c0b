/*
 * Groups plain and base64 channel containers, enumerating the plain ones first and then the base64
 * ones, and precomputes the total channel and measurement counts across both. GetFloats yields one
 * record's values in that same order. Plain containers read each measurement through the
 * navigator. Then each distinct base64 XPath is decoded once per record into a float array, which
 * the base64 measurement maps read from. The list of distinct keys is built on the first GetFloats
 * call and reused for later records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Xml.XPath;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public class PQChannelMapContainerCollection : IEnumerable<IChannelMapContainer>
    {
        private readonly IEnumerable<IChannelMapContainer> _channelMapContainers;
        private readonly IEnumerable<IChannelMapContainer> _base64ChannelMapContainers;
        /// <summary>
        /// Holds the distinct base64 XPaths; it starts empty and is filled on first use in
        /// GetFloats.
        /// </summary>
        private readonly Lazy<List<string>> _keys;
   


        public int TotalMeasurements { get; }

        public int TotalChannels { get; }

        public PQChannelMapContainerCollection(IEnumerable<IChannelMapContainer> channelMapContainers, IEnumerable<IChannelMapContainer> base64ChannelMapContainers)
        {
            _channelMapContainers = channelMapContainers;
            _base64ChannelMapContainers = base64ChannelMapContainers;
          
            // The counts enumerate both sequences here, and GetFloats enumerates them again, so
            // the sequences must be repeatable and must keep the same order.
            TotalMeasurements = _channelMapContainers.SelectMany(x=>x.Measurements).Count();
            TotalMeasurements += _base64ChannelMapContainers.SelectMany(x => x.Measurements).Count();

            TotalChannels = _channelMapContainers.Count();
            TotalChannels += _base64ChannelMapContainers.Count();

            _keys = new Lazy<List<string>>(() => new List<string>());
        }

        public IEnumerator<IChannelMapContainer> GetEnumerator()
        {
            foreach (var chanelMap in _channelMapContainers)
            {
                yield return chanelMap;
            }
            foreach (var chanelMap in _base64ChannelMapContainers)
            {
                yield return chanelMap;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerable<float> GetFloats(XPathNavigator nav)
        {
            foreach (var channelMapContainer in _channelMapContainers)
            {
                var floats = channelMapContainer.GetFloats(nav, null);
                foreach (var f in floats)
                {
                    yield return f;
                }
            }

            var cachedBase64ConvertedArrays = new Dictionary<string, float[]>();
            // IsValueCreated is false only before the first access, so the distinct XPaths are
            // gathered once; reading Value here creates the empty list that AddRange fills.
            if (!_keys.IsValueCreated)
            {
                _keys.Value.AddRange(_base64ChannelMapContainers
                                        .SelectMany(x => x.Measurements)
                                        .Select(x => x.XPath).Distinct());
            }

            foreach (var key in _keys.Value)
            {
                // Throws if this record has no node for the key, because Value is read from null,
                // and throws FormatException if the text is not valid base64.
                var convertedBase64 = Convert.FromBase64String(nav.SelectSingleNode(key).Value);
                // Four bytes make one float; for example, a 16-byte payload gives 4 floats.
                var floats = new float[convertedBase64.Length/4];
                Buffer.BlockCopy(convertedBase64, 0, floats, 0, convertedBase64.Length);
                // Add cannot collide, because the keys were made distinct above.
                cachedBase64ConvertedArrays.Add(key, floats);
            }
            foreach (var channelMapContainer in _base64ChannelMapContainers)
            {
                foreach (var measurementMap in channelMapContainer.Measurements)
                {
                    // Each base64 map receives the whole decoded array for its XPath, looked up by
                    // that key.
                    yield return measurementMap.GetFloat(nav, cachedBase64ConvertedArrays[measurementMap.XPath]);
                }
            }
        }
    }
}
