/*
 * Builds Signalling1 measurements. It passes the navigator, a four-interval name table and a
 * prefix based on SIGNALING to PQConcreteMeasurementsBuilder and stores what BuildChannels
 * returns. Only the element type differs from Signalling2MapConfigs.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class Signalling1MapConfigs:BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public Signalling1MapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.Signalling1;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // The DisplayName sits under a fixed SIGNALING segment, so /C gives /C/SIGNALING/,
            // then the DisplayName and a slash.
            var concretePathPart = channelXpath + "/SIGNALING/" + GetElementType().DisplayName+ "/";

            // The names min, max, avg and avgA back RmsMin, RmsMax, RmsAvg and RmsAvgAgg.
            // Init(Info) is not overridden, so only the path overload fills List.
            var dictionary = new Dictionary<IntervalType, string>()
            {
                {IntervalType.RmsMin, "min"},
                {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"},
                {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, dictionary, concretePathPart,
                quantityType);

            List = builder.BuildChannels();
        }
    }
}
