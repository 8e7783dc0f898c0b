/*
 * Maps the positive active energy element to measurement channels taken from the EPp node under a
 * channel's ENERGY node. The constructor stores the navigator, and Init passes it to a
 * PQConcreteMeasurementsBuilder with the built path.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class ActiveEnergyPositiveMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public ActiveEnergyPositiveMapConfig(XPathNavigator navigator)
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
            // Example: a channel path /D/C1 gives /D/C1/ENERGY/EPp.
            var measXpath = channelXpath + "/ENERGY/EPp"; ;

            // RmsAvg is the only interval type requested, and it is paired with an empty string,
            // so the builder gets no min, max or avgA entries.
            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsAvg, ""}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            List = builder.BuildChannels();
        }
    }
}
