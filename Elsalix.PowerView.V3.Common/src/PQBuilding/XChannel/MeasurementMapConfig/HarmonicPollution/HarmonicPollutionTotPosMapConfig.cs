/*
 * Builds four channels for the positive harmonic pollution quantity from the fixed pt/HARMONIC/HP
 * path. Init pairs each interval type with its tag and passes them, the stored navigator and the
 * quantity type to PQConcreteMeasurementsBuilder, whose channels replace List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.HarmonicPollution
{
    public class HarmonicPollutionTotPosMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public HarmonicPollutionTotPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// Shares this element type with HarmonicPollutionPosMapConfig, which reads a
        /// DisplayName-based path instead of this fixed one.
        /// </summary>
        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.HarmonicPollutionPositive;

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();


            // Same nodes as the negative total variant; only the quantity type derived from
            // GetElementType differs.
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
