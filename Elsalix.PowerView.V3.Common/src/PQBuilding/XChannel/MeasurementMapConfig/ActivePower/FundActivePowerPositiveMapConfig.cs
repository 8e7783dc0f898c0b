/*
 * Maps the positive fundamental active power element to channels under a channel's FUNDAMENTAL
 * node, in a child named by the DisplayName. Init requests four interval types and passes them
 * with the stored navigator to a PQConcreteMeasurementsBuilder, whose result becomes List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class FundActivePowerPositiveMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public FundActivePowerPositiveMapConfig(XPathNavigator navigator)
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
            // Example: a channel path /D/C1 and a display name N give /D/C1/FUNDAMENTAL/N/.
            var measXpath = channelXpath + "/FUNDAMENTAL/" + GetElementType().DisplayName + "/";

            // Each interval type is paired with the label string that the builder receives with
            // the base path.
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
