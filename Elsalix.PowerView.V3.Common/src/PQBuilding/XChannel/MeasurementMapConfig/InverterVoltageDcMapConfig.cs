/*
 * Builds the channels for the inverter's DC voltage. A path under the channel's inverter node,
 * three interval names and the stored navigator go to the concrete builder, and its output becomes
 * List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterVoltageDcMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterVoltageDcMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // The quantity type and the path segment in Init both derive from this value.
            return GeneralRecordXmlElementType.InverterVoltageDc;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // For "/a" and display name "D" the path becomes "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // There is no RmsAvgAgg entry, so the "avgA" child is never read for this quantity.
            var intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin, "min" },
                { IntervalType.RmsMax, "max" },
                { IntervalType.RmsAvg, "avg" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // Replaces any earlier List.
            List = measBuilder.BuildChannels();
        }
    }
}
