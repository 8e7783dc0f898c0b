/*
 * Maps the positive active power element to channels under a channel's pt/COMBINED node, in a
 * child named by the DisplayName. It requests four interval types and passes them with the stored
 * navigator to a PQConcreteMeasurementsBuilder, whose result becomes List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class ActivePowerTotalsPositiveMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public ActivePowerTotalsPositiveMapConfig(XPathNavigator navigator)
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
            // Example: a channel path /D/C1 and a display name N give /D/C1/pt/COMBINED/N/. The
            // element type drives both this segment and the quantity type.
            var measXpath = channelXpath + "/pt/COMBINED/" + GetElementType().DisplayName + "/";

            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"}, {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"}, {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            // This assignment replaces any list the base class held.
            List = builder.BuildChannels();
        }
    }
}
