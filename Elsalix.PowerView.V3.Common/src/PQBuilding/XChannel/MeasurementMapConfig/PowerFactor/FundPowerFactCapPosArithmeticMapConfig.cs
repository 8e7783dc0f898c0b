/*
 * Builds four channels for the positive capacitive fundamental power factor, arithmetic form, from
 * the pt/FUNDAMENTAL subtree. Init derives the quantity type and a DisplayName-based base path
 * from the element type, pairs min, max, avg and avgA with interval types, and hands them with the
 * stored navigator to PQConcreteMeasurementsBuilder, whose channels replace List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.PowerFactor
{
    public class FundPowerFactCapPosArithmeticMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FundPowerFactCapPosArithmeticMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.FundamentalPowerFactorCapacitivePositiveArithmetic;

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();


            // Only DisplayName separates this path from the negative and vector variants.
            var baseXpath = $"{channelXpath}/pt/FUNDAMENTAL/{GetElementType().DisplayName}/";

            // RmsAvgAgg reads avgA, a node separate from avg.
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
