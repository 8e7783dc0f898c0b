/*
 * Builds the channels for the inverter's RMS current. Init sends the concrete builder a path under
 * the inverter node, the navigator and three interval names, and keeps the result in List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterCurrentRmsMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterCurrentRmsMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Source of the quantity type and the display name in the path.
            return GeneralRecordXmlElementType.InverterCurrentRms;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // Example: "/a" and display name "D" give "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // Three intervals are mapped: min, max and avg. There is no RmsAvgAgg entry, unlike
            // the inverter power and efficiency configs here.
            var intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin, "min" },
                { IntervalType.RmsMax, "max" },
                { IntervalType.RmsAvg, "avg" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            List = measBuilder.BuildChannels();
        }
    }
}
