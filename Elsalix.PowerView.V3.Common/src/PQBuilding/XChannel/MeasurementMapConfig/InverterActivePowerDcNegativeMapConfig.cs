/*
 * Builds the channels for the inverter's negative DC active power. Init places the element's
 * display name under the channel's inverter node. The concrete builder combines that path, the
 * stored navigator and four interval names into List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterActivePowerDcNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterActivePowerDcNegativeMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// The quantity type and the path segment both derive from this return value.
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.InverterActivePowerDcNegative;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // Example: channelXpath "/a" and display name "D" give "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // Keys pick the interval type and values are the XML child names. RmsAvgAgg reads from
            // "avgA", not "avg".
            var intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin, "min" },
                { IntervalType.RmsMax, "max" },
                { IntervalType.RmsAvg, "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // Each call replaces List with a fresh result.
            List = measBuilder.BuildChannels();
        }
    }
}
