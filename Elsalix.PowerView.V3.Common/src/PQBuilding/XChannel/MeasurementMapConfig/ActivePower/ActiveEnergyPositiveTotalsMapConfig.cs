/*
 * Maps the positive active energy element to channels at the EPp node under a channel's pt/ENERGY
 * path. This matches the non-totals positive energy config apart from the pt segment, and Init
 * passes the stored navigator to a PQConcreteMeasurementsBuilder.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class ActiveEnergyPositiveTotalsMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public ActiveEnergyPositiveTotalsMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.ActiveEnergyPositive;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 gives /D/C1/pt/ENERGY/EPp.
            var measXpath = channelXpath + "/pt/ENERGY/EPp";

            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsAvg, ""}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            // The builder's result becomes List and replaces anything held there before.
            List = builder.BuildChannels();
        }
    }
}
