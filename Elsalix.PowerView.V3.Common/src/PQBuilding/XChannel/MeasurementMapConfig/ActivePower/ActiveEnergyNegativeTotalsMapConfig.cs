/*
 * Maps the negative active energy element to channels at the EPm node under a channel's pt/ENERGY
 * path. The only difference from the non-totals energy config is the extra pt segment. Init passes
 * the stored navigator to a PQConcreteMeasurementsBuilder.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class ActiveEnergyNegativeTotalsMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public ActiveEnergyNegativeTotalsMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.ActiveEnergyNegative;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 gives /D/C1/pt/ENERGY/EPm.
            var measXpath = channelXpath + "/pt/ENERGY/EPm";

            // Only RmsAvg is requested, and it is paired with an empty string rather than a
            // min/max/avg label.
            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsAvg, ""}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            List = builder.BuildChannels();
        }
    }
}
