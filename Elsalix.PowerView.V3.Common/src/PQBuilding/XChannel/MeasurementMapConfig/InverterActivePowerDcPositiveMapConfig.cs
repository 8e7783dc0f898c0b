/*
 * Builds the channels for the inverter's positive DC active power. The path takes the display name
 * under the channel's inverter node, and the concrete builder turns it, the navigator and four
 * interval names into List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterActivePowerDcPositiveMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterActivePowerDcPositiveMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.InverterActivePowerDcPositive;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // For "/a" and display name "D" this is "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // RmsAvgAgg maps to "avgA". Every key here becomes one channel.
            var intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin, "min" },
                { IntervalType.RmsMax, "max" },
                { IntervalType.RmsAvg, "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            } ;

            // One path and one navigator go with all four interval names. The map alone decides
            // which names the builder receives.
            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            List = measBuilder.BuildChannels();
        }
    }
}
