/*
 * Builds the channels for the inverter's negative AC apparent power. Init forms an inverter-node
 * path from the display name and hands it to the concrete builder with the stored navigator and
 * four interval names. The builder's result becomes List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterApparentPowerAcNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterApparentPowerAcNegativeMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // The quantity type and the path segment in Init both come from this element type.
            return GeneralRecordXmlElementType.InverterApparentPowerAcNegative;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // Example: "/a" and display name "D" yield "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // RmsAvgAgg is read from the "avgA" child. The other types use their own lower-case names.
            var intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin, "min" },
                { IntervalType.RmsMax, "max" },
                { IntervalType.RmsAvg, "avg" },
                { IntervalType.RmsAvgAgg, "avgA" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // A second call discards the first List.
            List = measBuilder.BuildChannels();
        }
    }
}
