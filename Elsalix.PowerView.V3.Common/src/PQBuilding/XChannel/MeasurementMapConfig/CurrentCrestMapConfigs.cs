/*
 * Describes current crest-factor measurements. It hands the navigator, a table from interval to
 * element name and a path prefix to PQConcreteMeasurementsBuilder, then keeps what BuildChannels
 * returns.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class CurrentCrestMapConfigs: BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public CurrentCrestMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.CurrentCrestFactor;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // The prefix joins the channel path and the element type's DisplayName with slashes
            // and ends in a slash, so channel path /C gives /C/, then the DisplayName, then a
            // final slash.
            var concretePathPart = channelXpath + "/" + GetElementType().DisplayName+ "/";

            // The four names min, max, avg and avgA back RmsMin, RmsMax, RmsAvg and RmsAvgAgg.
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
