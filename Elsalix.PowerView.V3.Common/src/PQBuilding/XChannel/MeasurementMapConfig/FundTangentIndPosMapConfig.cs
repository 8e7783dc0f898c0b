/*
 * Builds measurements for the FundamentalTangentInductivePositive element type. It hands the
 * navigator, a four-interval name table and a path prefix to PQConcreteMeasurementsBuilder and
 * stores what BuildChannels returns. The class is internal, so only its own assembly can construct
 * it.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    internal class FundTangentIndPosMapConfig:BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FundTangentIndPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FundamentalTangentInductivePositive;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // The prefix nests the DisplayName under a fixed FUNDAMENTAL segment, so /C gives
            // /C/FUNDAMENTAL/, then the DisplayName and a slash.
            var concretePathPart = channelXpath + "/FUNDAMENTAL/" + GetElementType().DisplayName + "/";

            // The names min, max, avg and avgA back RmsMin, RmsMax, RmsAvg and RmsAvgAgg.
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
