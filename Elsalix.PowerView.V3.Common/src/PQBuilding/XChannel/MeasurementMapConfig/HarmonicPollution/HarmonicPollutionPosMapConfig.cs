/*
 * Builds four measurement channels from a channel's positive harmonic pollution data, in the same
 * way as the negative variant. Init combines the element type's quantity type, a base XPath under
 * HARMONIC named by the type's DisplayName, and a table of interval tags. It passes these with the
 * stored navigator to PQConcreteMeasurementsBuilder, whose channels replace List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.HarmonicPollution
{
    public class HarmonicPollutionPosMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public HarmonicPollutionPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.HarmonicPollutionPositive;

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();


            // With the trailing slash, each tag below is appended to give paths ending in min,
            // max, avg or avgA.
            var baseXpath = $"{channelXpath}/HARMONIC/{GetElementType().DisplayName}/";

            // The four keys are distinct, so each interval type has exactly one tag.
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
