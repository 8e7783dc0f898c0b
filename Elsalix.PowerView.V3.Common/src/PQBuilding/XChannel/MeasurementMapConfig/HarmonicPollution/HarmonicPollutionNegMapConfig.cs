/*
 * Builds four measurement channels from a channel's negative harmonic pollution data. Init gets
 * the quantity type from the element type and builds a base XPath under HARMONIC, named by the
 * type's DisplayName. It pairs each interval type with its child tag and passes both, with the
 * stored navigator, to PQConcreteMeasurementsBuilder, whose channels replace List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.HarmonicPollution
{
    public class HarmonicPollutionNegMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public HarmonicPollutionNegMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.HarmonicPollutionNegative;

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();


            // The path ends in a slash so that a tag such as avg can be appended to name the leaf.
            var baseXpath = $"{channelXpath}/HARMONIC/{GetElementType().DisplayName}/";

            // The aggregated average reads its own avgA node, not avg.
            var subintervalTagDictionary = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min" },
                {IntervalType.RmsMax, "max" },
                {IntervalType.RmsAvg, "avg" },
                {IntervalType.RmsAvgAgg, "avgA" }
            };

            var pqConcreteMeasurementsBuilder = new PQConcreteMeasurementsBuilder(_navigator, subintervalTagDictionary, baseXpath, quantityType);
            List = pqConcreteMeasurementsBuilder.BuildChannels();
        }
    }
}
