/*
 * Internal contract that returns the BaseMapConfigs.
 */
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    internal interface IGetMapConfigs
    {
		BaseMapConfigs GetMapConfigs();
	}
}
