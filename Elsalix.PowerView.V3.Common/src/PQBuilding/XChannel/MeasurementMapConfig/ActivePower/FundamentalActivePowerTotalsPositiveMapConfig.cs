/*
 * Maps the FundamentalTotalActivePowerPositive element to channels under a channel's
 * pt/FUNDAMENTAL node, in a child named by that element's DisplayName. Init requests four interval
 * types and passes them with the stored navigator to a PQConcreteMeasurementsBuilder.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class FundamentalActivePowerTotalsPositiveMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public FundamentalActivePowerTotalsPositiveMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FundamentalTotalActivePowerPositive;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 and a display name N give /D/C1/pt/FUNDAMENTAL/N/,
            // with no _p suffix. Both this name and the quantity type come from GetElementType.
            var measXpath = channelXpath + "/pt/FUNDAMENTAL/" + GetElementType().DisplayName + "/";

            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"}, {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"}, {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            // The builder's result becomes List and replaces whatever was held there before.
            List = builder.BuildChannels();
        }
    }
}
