/*
 * Builds the frequency measurements from an XPath navigator. It passes the navigator, a
 * three-entry interval table and a prefix based on DisplayName to PQConcreteMeasurementsBuilder.
 * It then stores what BuildChannels returns as List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    /// <summary>
    /// Maps the 10 s frequency element to min, max and avgA measurements; unlike the other concrete
    /// maps it has no plain RmsAvg entry.
    /// </summary>
    public class Frequency10SMeasurementMapConfigs:BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public Frequency10SMeasurementMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Both the quantity type and the middle path segment come from GetElementType, so each
            // follows Frequency10S. For example, /C gives /C/, then the DisplayName, then a final
            // slash.
            var concretePathPart = channelXpath + "/" + GetElementType().DisplayName + "/";

            // The names min, max and avgA back RmsMin, RmsMax and RmsAvgAgg.
            var dictionary = new Dictionary<IntervalType, string>()
            {
                {IntervalType.RmsMin, "min"},
                {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, dictionary, concretePathPart,
                quantityType);

            List = builder.BuildChannels();
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.Frequency10S;
        }
    }
}
