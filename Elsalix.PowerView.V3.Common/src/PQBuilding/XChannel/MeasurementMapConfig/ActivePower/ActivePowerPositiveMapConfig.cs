/*
 * Maps the positive active power element to channels under a channel's COMBINED node, in a child
 * named by the element type's DisplayName. Init requests the min, max, avg and avgA interval types
 * from a PQConcreteMeasurementsBuilder that uses the stored navigator.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class ActivePowerPositiveMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public ActivePowerPositiveMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.ActivePowerPositive;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 and a display name N give /D/C1/COMBINED/N/. The
            // quantity type and this segment both come from GetElementType.
            var measXpath = channelXpath + "/COMBINED/" + GetElementType().DisplayName + "/";

            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"}, {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"}, {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            // Assigning List replaces any channel list the base class held before.
            List = builder.BuildChannels();
        }
    }
}
