/*
 * Builds the channels for the inverter's RMS voltage. The concrete builder gets an inverter-node
 * path from the display name, the stored navigator and three interval names, and List receives its
 * result.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterVoltageRmsMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterVoltageRmsMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Source of the quantity type and the display name in the path.
            return GeneralRecordXmlElementType.InverterVoltageRms;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // Example: channelXpath "/a" with display name "D" gives "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // There is no RmsAvgAgg entry, so only min, max and avg channels are built.
            var intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin, "min" },
                { IntervalType.RmsMax, "max" },
                { IntervalType.RmsAvg, "avg" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // Each call replaces List.
            List = measBuilder.BuildChannels();
        }
    }
}
