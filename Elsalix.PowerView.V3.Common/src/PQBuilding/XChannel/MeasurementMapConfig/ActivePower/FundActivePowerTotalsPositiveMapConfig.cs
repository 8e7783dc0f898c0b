/*
 * Maps the positive fundamental active power element to channels under a channel's pt/FUNDAMENTAL
 * node, in a child named by the DisplayName with _p appended. The stored navigator and four
 * interval labels go to a PQConcreteMeasurementsBuilder in Init.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class FundActivePowerTotalsPositiveMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public FundActivePowerTotalsPositiveMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FundamentalActivePowerPositive;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 and a display name N give /D/C1/pt/FUNDAMENTAL/N_p/.
            // Changing GetElementType changes both the quantity type and this segment.
            var measXpath = channelXpath + "/pt/FUNDAMENTAL/" + GetElementType().DisplayName + "_p/";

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
