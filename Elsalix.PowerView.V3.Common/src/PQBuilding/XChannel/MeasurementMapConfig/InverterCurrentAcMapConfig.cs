/*
 * Builds the channels for the inverter's AC current. The concrete builder receives a path under
 * the channel's inverter node, the stored navigator and only min, max and avg names, and its
 * result becomes List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterCurrentAcMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterCurrentAcMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Supplies the quantity type and the display name used in the path.
            return GeneralRecordXmlElementType.InverterCurrentAc;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // Example: channelXpath "/a" and display name "D" give "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // No RmsAvgAgg entry here, so no "avgA" channel is built for this quantity.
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
