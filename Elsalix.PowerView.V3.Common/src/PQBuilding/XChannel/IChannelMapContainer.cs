/*
 * Links a PQChannel to an XPath and its measurement containers, and reads floats from a navigator
 * through an optional array that defaults to null.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public interface IChannelMapContainer
	{
		PQChannel PQChannel { get; }
		IEnumerable<float> GetFloats(
			XPathNavigator nav,
			float[] floats = null);
		IEnumerable<IMeasurementMapContainer> Measurements { get; }
        bool IsValid(XPathNavigator navigator);
		string XPath { get; }
    }
}
