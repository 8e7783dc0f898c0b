/*
 * Maps the negative active power element to channels under a channel's COMBINED node, in a child
 * named by the element type's DisplayName. Init requests four interval types (min, max, avg and
 * avgA) and passes them to a PQConcreteMeasurementsBuilder with the stored navigator.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ActivePower
{
    public class ActivePowerNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public ActivePowerNegativeMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.ActivePowerNegative;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // Because GetElementType is called here again, the quantity type and this path segment
            // both come from the same element type, so changing that override changes both.
            var measXpath = channelXpath + "/COMBINED/" + GetElementType().DisplayName + "//";

            // Each interval type is paired with a string label, and the builder receives all four
            // labels with the base path.
            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"}, {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"}, {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, quantityType);
            List = builder.BuildChannels();
        }
    }
}
