/*
 * Builds the channels for the inverter's efficiency. The path is the display name under the
 * channel's inverter node, and the concrete builder turns it, the stored navigator and four
 * interval names into List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterEfficiencyMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterEfficiencyMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            // Both the quantity type and the path segment follow from this element type.
            return GeneralRecordXmlElementType.InverterEfficiency;
        }

        protected override void Init(string channelXpath)
        {
            var qType = GetElementType().GetQuantityType();

            // For channelXpath "/a" and display name "D" the path is "/a/inverter/D/".
            var xpath = channelXpath + "/inverter/" + GetElementType().DisplayName + "/";

            // Four intervals are mapped here. RmsAvgAgg comes from the child named "avgA".
            var intervals = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"},
                {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"},
                {IntervalType.RmsAvgAgg, "avgA"}
            };

            IBuildMeasurements measBuilder = new PQConcreteMeasurementsBuilder(_navigator, intervals, xpath, qType);

            // Each call replaces List with a new result.
            List = measBuilder.BuildChannels();
        }
    }
}
