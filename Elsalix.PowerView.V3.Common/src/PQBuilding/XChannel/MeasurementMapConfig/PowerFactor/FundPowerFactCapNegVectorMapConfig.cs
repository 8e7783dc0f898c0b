/*
 * Builds four channels for the negative capacitive fundamental power factor, vector form, from the
 * pt/FUNDAMENTAL subtree. Init derives the quantity type and a DisplayName-based base path from
 * the element type, pairs interval types with tags and passes them, with the stored navigator, to
 * PQConcreteMeasurementsBuilder, whose channels replace List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.PowerFactor
{
    public class FundPowerFactCapNegVectorMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FundPowerFactCapNegVectorMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.FundamentalPowerFactorCapacitiveNegativeVector;

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();


            // DisplayName of the vector element type picks a sibling of the arithmetic variant's
            // element.
            var baseXpath = $"{channelXpath}/pt/FUNDAMENTAL/{GetElementType().DisplayName}/";

            // RmsAvgAgg maps to the separate avgA node, not avg.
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
