/*
 * Maps the generated reactive fundamental energy element to channels at the EQm node under a
 * channel's pt/ENERGY path. Init requests only the RmsAvg interval type, paired with an empty
 * string, and passes it to a PQConcreteMeasurementsBuilder with the stored navigator.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class GenratedReactiveFundamentalTotalsEnergyMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public GenratedReactiveFundamentalTotalsEnergyMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.GeneratedReactiveFundamentalEnergy;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Example: a channel path /D/C1 gives /D/C1/pt/ENERGY/EQm. The path is fixed and does
            // not depend on DisplayName.
            var measXpath = channelXpath + "/pt/ENERGY/EQm"; ;

            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsAvg, ""}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            // Assigning List replaces any channel list the base class held.
            List = builder.BuildChannels();
        }
    }
}
