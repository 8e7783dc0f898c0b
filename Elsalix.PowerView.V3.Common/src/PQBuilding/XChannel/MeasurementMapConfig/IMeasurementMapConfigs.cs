using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Enumeration;
using Info = Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.BaseMapConfigs.Info;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    /// <summary>
    /// This interface defines the methods which must be implemented by all present
    /// implementations: GetElementType and CreateMeasurements
    /// </summary>
    public interface IMeasurementMapConfigs
    {
        /// <summary>
        /// Two CreateMeasurements overloads exist. This one works from a channel XPath string, the
        /// other from an Info object, so implementations must support both entry points.
        /// </summary>
        IEnumerable<IMeasurementMapContainer> CreateMeasurements(string channelXpath);

        /// <summary>
        /// Returns xml element type of current implementation
        /// </summary>
        GeneralRecordXmlElementType GetElementType();

        /// <summary>
        /// Method defines implementation for creating an object of IMeasurementMapContainers
        /// </summary>
        IEnumerable<IMeasurementMapContainer> CreateMeasurements(Info info);
    }
}
