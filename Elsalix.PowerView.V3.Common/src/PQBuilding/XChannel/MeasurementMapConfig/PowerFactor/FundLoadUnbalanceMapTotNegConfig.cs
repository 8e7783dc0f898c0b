/*
 * Builds four channels for negative fundamental load unbalance from the pt/FUNDAMENTAL subtree.
 * Init forms a base path from the element type's DisplayName, pairs interval types with their tags
 * and passes them, with the quantity type and stored navigator, to PQConcreteMeasurementsBuilder,
 * whose channels replace List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.PowerFactor
{
    public class FundLoadUnbalanceMapTotNegConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FundLoadUnbalanceMapTotNegConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.FundamentalLoadUnbalanceNegative;

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();


            // Unlike the harmonic pollution paths, this one has the pt step before FUNDAMENTAL and
            // ends in a slash for tag appending.
            var baseXpath = $"{channelXpath}/pt/FUNDAMENTAL/{GetElementType().DisplayName}/";

            // RmsAvgAgg reads avgA, a node separate from the avg used for RmsAvg.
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
