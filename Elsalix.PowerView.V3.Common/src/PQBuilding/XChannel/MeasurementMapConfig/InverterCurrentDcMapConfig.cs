/*
 * Builds the channels for the inverter's DC current. Init pairs a path under the channel's
 * inverter node with three interval names and the stored navigator, and the concrete builder's
 * result is kept in List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterCurrentDcMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterCurrentDcMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // The quantity type and the path segment in Init both derive from this value.
            return GeneralRecordXmlElementType.InverterCurrentDc;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // For "/a" and display name "D" this is "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // Only three intervals are listed. Without an RmsAvgAgg entry, no "avgA" channel is made.
            var intervals = new Dictionary<IntervalType, string>
            {
                { IntervalType.RmsMin, "min" },
                { IntervalType.RmsMax, "max" },
                { IntervalType.RmsAvg, "avg" }
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // List is reassigned on each call.
            List = measBuilder.BuildChannels();
        }
    }
}
