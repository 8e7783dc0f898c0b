/*
 * Builds a streamed XML element for one measurement map container.
 */
using System.Xml.Linq;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    public interface IMeasurementBuilder
	{
		XStreamingElement Build(
			IMeasurementMapContainer measurement);
    }
}
