/*
 * Maps the consumed reactive fundamental energy element to channels at the EQp node under a
 * channel's pt/ENERGY path. Only RmsAvg is requested, paired with an empty string, and the stored
 * navigator is handed to a PQConcreteMeasurementsBuilder.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class ConsumedReactiveFundamentalTotalsEnergyMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public ConsumedReactiveFundamentalTotalsEnergyMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.ConsumedReactiveFundamentalEnergy;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 gives /D/C1/pt/ENERGY/EQp. The only change from the
            // non-totals consumed reactive energy config is the pt segment.
            var measXpath = channelXpath + "/pt/ENERGY/EQp";

            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsAvg, ""}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            // The builder's result becomes List and replaces whatever was held there before.
            List = builder.BuildChannels();
        }
    }
}
