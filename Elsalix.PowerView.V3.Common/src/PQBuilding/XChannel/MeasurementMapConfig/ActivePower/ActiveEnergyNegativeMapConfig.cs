/*
 * Maps the negative active energy element to measurement channels taken from the EPm node under a
 * channel's ENERGY node. The constructor stores the navigator, and Init passes it to a
 * PQConcreteMeasurementsBuilder together with the built path.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class ActiveEnergyNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public ActiveEnergyNegativeMapConfig(XPathNavigator navigator)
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
            // Example: a channel path /D/C1 gives /D/C1/ENERGY/EPm, which the builder receives
            // along with the stored navigator.
            var measXpath = channelXpath + "/ENERGY/EPm"; ;

            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsAvg, ""}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            // Assigning List replaces any channel list the base class held before.
            List = builder.BuildChannels();
        }
    }
}
