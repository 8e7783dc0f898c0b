using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.ChannelMapConfig
{
    /// <summary>
    /// A public interface for retrieving a list of <see cref="IChannelMapContainer"/> from present
    /// implementing classes.
    /// </summary>
    public interface IChannelMapConfigs
    {
        /// <summary>
        /// Channel maps are built against a given set of measurement map configs, so the same
        /// channel set can produce different measurements depending on the configs passed in.
        /// </summary>
        IEnumerable<IChannelMapContainer> GetChannels(IMeasurementMapConfigs configs);
    }
}
