/*
 * Builds K-factor measurement channels from the k element under a channel. Init takes the quantity
 * type from the KFactor element type and maps four interval types to tags. It passes the map, the
 * base path and the stored navigator to PQConcreteMeasurementsBuilder, whose channels replace
 * List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class KFactorMapConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public KFactorMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.KFactor;

        protected override void Init(string channelXpath)
        {
            GeneralRecordXmlElementType type = GetElementType();

            var quantityType = type.GetQuantityType();


            string baseXpath = $"{channelXpath}/k/";

            // The average uses the rms tag rather than avg, unlike the harmonic pollution configs.
            var subintervalTagDictionary = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min" },
                {IntervalType.RmsMax, "max" },
                {IntervalType.RmsAvg, "rms" }
            };

            // Added unconditionally after the initializer, so the map always holds four entries.
            // Compare VoltageMapConfigs, which first checks whether rmsA exists.
            subintervalTagDictionary.Add(IntervalType.RmsAvgAgg, "rmsA");

            var pqConcreteMeasurementsBuilder = new PQConcreteMeasurementsBuilder(_navigator, subintervalTagDictionary, baseXpath, quantityType);
            List = pqConcreteMeasurementsBuilder.BuildChannels();
        }
    }
}
