/*
 * Builds the channels for the inverter's positive AC apparent power. A path under the channel's
 * inverter node, four interval names and the stored navigator go to the concrete builder, which
 * supplies List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterApparentPowerAcPositiveMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterApparentPowerAcPositiveMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Both the quantity type and the display name in the path are taken from this value.
            return GeneralRecordXmlElementType.InverterApparentPowerAcPositive;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // For "/a" and display name "D" the path is "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // RmsAvgAgg maps to "avgA". Removing an entry drops that channel.
            var intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin, "min" },
                { IntervalType.RmsMax, "max" },
                { IntervalType.RmsAvg, "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // List is overwritten on every call rather than appended to.
            List = measBuilder.BuildChannels();
        }
    }
}
