/*
 * Declares how a phase string is derived from measurement map configurations and one
 * XPhaseElement.
 */
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    public interface IPhaseString
    {
        string GetPhaseString(IMeasurementMapConfigs mapConfigs, XPhaseElement phaseElement);
    }
}
