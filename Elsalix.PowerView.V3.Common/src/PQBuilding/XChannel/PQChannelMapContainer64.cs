/*
 * Has the same shape as the plain channel container, but GetFloats forwards the caller's float
 * array to every measurement map. Each map can therefore read from a shared, already decoded
 * buffer and not only through the navigator. The validity check follows the same
 * XPath-or-first-measurement rule.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public class PQChannelMapContainer64 : IChannelMapContainer
    {
        public string XPath { get; private set; }

        public PQChannel PQChannel { get; private set; }

        public IEnumerable<IMeasurementMapContainer> Measurements { get; private set; }

        public PQChannelMapContainer64(PQChannel pqChannel, IEnumerable<IMeasurementMapContainer> measurements, string xpath)
        {
            XPath = xpath;
            PQChannel = pqChannel;
            Measurements = measurements;
        }

        public IEnumerable<float> GetFloats(XPathNavigator nav, float[] floats)
        {
            // The Select is lazy, so the array must still hold this record's data when the
            // sequence is consumed.
            return Measurements.Select(measurementMap => measurementMap.GetFloat(nav, floats));
        }

        public bool IsValid(XPathNavigator navigator)
        {
            // An empty XPath requires at least one measurement, or ElementAt(0) throws.
            return string.IsNullOrEmpty(XPath) ? Measurements.ElementAt(0).IsValid(navigator) : navigator.SelectSingleNode(XPath) != null;
        }
    }
}
