/*
 * Maps the consumed reactive fundamental energy element to channels at the EQp node under a
 * channel's ENERGY node. Init requests only the RmsAvg interval type and passes it with the stored
 * navigator to a PQConcreteMeasurementsBuilder.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class ConsumedReactiveFundamentalEnergyMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public ConsumedReactiveFundamentalEnergyMapConfig(XPathNavigator navigator)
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
            // Example: a channel path /D/C1 gives /D/C1/ENERGY/EQp. Unlike the power configs, the
            // path here is fixed and does not use DisplayName.
            var measXpath = channelXpath + "/ENERGY/EQp";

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
