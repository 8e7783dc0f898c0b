/*
 * Builds the single measurement map entry for negative DC inverter active energy. The path is the
 * channel XPath plus /inverter/ENERGY/ and the element type's display name. One average interval
 * with an empty child name is passed, with the derived quantity type, to
 * PQConcreteMeasurementsBuilder, and the resulting channels become List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class InverterDcEnergyNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public InverterDcEnergyNegativeMapConfig(XPathNavigator navigator) : base()
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.InverterActiveEnergyDcNegative;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            var inverterXpath = channelXpath + string.Format("/inverter/ENERGY/{0}", GetElementType().DisplayName);
            // Only RmsAvg is produced, and its empty suffix adds nothing to the path, unlike the
            // min/max/avg configs.
            var intervalTypes = new Dictionary<IntervalType, string> { { IntervalType.RmsAvg, "" } };
            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, inverterXpath, quantityType);
            List = builder.BuildChannels();
        }
    }
}
