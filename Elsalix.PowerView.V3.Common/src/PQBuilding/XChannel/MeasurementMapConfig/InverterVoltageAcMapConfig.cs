/*
 * Builds the channels for the inverter's AC voltage. Init hands the concrete builder a path under
 * the inverter node, the stored navigator and min, max and avg names, and stores the returned
 * channels in List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterVoltageAcMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterVoltageAcMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Supplies both the quantity type and the display name used in the path.
            return GeneralRecordXmlElementType.InverterVoltageAc;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // Example: "/a" and display name "D" give "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // With no RmsAvgAgg entry, only three channels can result.
            var intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin, "min" },
                { IntervalType.RmsMax, "max" },
                { IntervalType.RmsAvg, "avg" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // List is overwritten on every call.
            List = measBuilder.BuildChannels();
        }
    }
}
