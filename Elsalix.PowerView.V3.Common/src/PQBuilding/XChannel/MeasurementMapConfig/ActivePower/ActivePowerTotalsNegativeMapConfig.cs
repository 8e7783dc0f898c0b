/*
 * Maps the negative active power element to channels under a channel's pt/COMBINED node, in a
 * child named by the DisplayName. It uses the same element type and the same four interval labels
 * as the non-totals negative power config and differs from it only in the path.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class ActivePowerTotalsNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public ActivePowerTotalsNegativeMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.ActivePowerNegative;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 and a display name N give /D/C1/pt/COMBINED/N/.
            var measXpath = channelXpath + "/pt/COMBINED/" + GetElementType().DisplayName + "/";

            // Four interval types are requested, and each is paired with the label string that the
            // builder receives.
            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"}, {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"}, {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            List = builder.BuildChannels();
        }
    }
}
