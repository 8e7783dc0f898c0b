/*
 * Builds the channels for the inverter's positive active power. The concrete builder receives the
 * stored navigator, four interval names and a path formed from the channel path, an inverter step
 * and the display name, and its result becomes List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterActivePowerPositiveMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterActivePowerPositiveMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Source of both the quantity type and the display name in the path.
            return GeneralRecordXmlElementType.InverterActivePowerPositive;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // For channelXpath "/a" and display name "D" this gives "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // Each entry yields one channel. RmsAvgAgg reads from "avgA".
            var intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin, "min" },
                { IntervalType.RmsMax, "max" },
                { IntervalType.RmsAvg, "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // Replaces, not extends, List.
            List = measBuilder.BuildChannels();
        }
    }
}
