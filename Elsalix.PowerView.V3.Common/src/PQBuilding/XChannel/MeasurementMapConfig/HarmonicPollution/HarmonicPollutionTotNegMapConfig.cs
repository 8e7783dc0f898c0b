/*
 * Builds four channels for the negative harmonic pollution quantity from a fixed pt/HARMONIC/HP
 * path, not a path derived from DisplayName. Init pairs each interval type with its tag and passes
 * them, the stored navigator and the quantity type to PQConcreteMeasurementsBuilder, whose result
 * replaces List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.HarmonicPollution
{
    public class HarmonicPollutionTotNegMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public HarmonicPollutionTotNegMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// Uses the same element type as HarmonicPollutionNegMapConfig, so both produce the same
        /// quantity type and differ only in the XPath they read.
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.HarmonicPollutionNegative;

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();


            // Identical to the path in HarmonicPollutionTotPosMapConfig, so that class differs
            // from this one only in the quantity type attached to the data.
            var baseXpath = $"{channelXpath}/pt/HARMONIC/HP/";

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
