/*
 * Builds four channels for positive fundamental load unbalance from the pt/FUNDAMENTAL subtree.
 * Init derives the quantity type and a DisplayName-based base path from the element type and pairs
 * interval types with tags. It passes these, with the stored navigator, to
 * PQConcreteMeasurementsBuilder, whose channels replace List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.PowerFactor
{
    public class FundLoadUnbalanceMapTotPosConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FundLoadUnbalanceMapTotPosConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.FundamentalLoadUnbalancePositive;

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();


            // Differs from the negative variant only through DisplayName, so both read sibling
            // elements under the same FUNDAMENTAL node.
            var baseXpath = $"{channelXpath}/pt/FUNDAMENTAL/{GetElementType().DisplayName}/";

            // Each interval type has one tag; the aggregated average reads avgA, not avg.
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
