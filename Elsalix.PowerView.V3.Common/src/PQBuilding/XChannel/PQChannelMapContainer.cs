/*
 * Holds one channel, its measurement maps and an optional XPath that marks where the channel lives
 * in a record. GetFloats lazily reads one float per measurement from a record navigator, in
 * measurement order. IsValid decides whether the channel is present in a record, either by its own
 * XPath or by its first measurement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public class PQChannelMapContainer : IChannelMapContainer
    {
        public string XPath { get; }

        public PQChannel PQChannel { get; }

        public IEnumerable<IMeasurementMapContainer> Measurements { get; private set; }
       
        public PQChannelMapContainer(PQChannel pqChannel, IEnumerable<IMeasurementMapContainer> measurements, string xpath)
        {
            XPath = xpath;
            PQChannel = pqChannel;
            Measurements = measurements;
        }

        public IEnumerable<float> GetFloats(XPathNavigator nav, float[] floats = null)
        {
            // The Select is lazy, so each enumeration evaluates every measurement against nav
            // again.
            return 
                Measurements.Select(measurementMap
                    => measurementMap.GetFloat(nav, null));
        }

        public bool IsValid(XPathNavigator navigator)
        {
            // When XPath is empty, at least one measurement is required: ElementAt(0) throws
            // ArgumentOutOfRangeException on an empty sequence.
            return string.IsNullOrEmpty(XPath) ? Measurements.ElementAt(0).IsValid(navigator) : navigator.SelectSingleNode(XPath) !=null;
        }
    }
}
