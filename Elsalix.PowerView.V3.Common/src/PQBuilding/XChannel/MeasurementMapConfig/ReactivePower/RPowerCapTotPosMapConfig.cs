/*
 * Collects totals channels for one positive-direction quantity from an XPath document. The stored
 * navigator, a pt/COMBINED path built from the element's display name, four interval-type tags and
 * the quantity type all go to PQConcreteMeasurementsBuilder. BuildChannels then supplies the
 * inherited List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig.ReactivePower
{
    /// <summary>
    /// Maps the totals capacitive reactive power, positive direction: min, max, average and aggregated average.
    /// </summary>
    public class RPowerCapTotPosMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public RPowerCapTotPosMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.ReactivePowerCapacitivePositive;

        protected override void Init(string channelXpath)
        {
            // A channel path "X" gives "X/pt/COMBINED/<DisplayName>/".
            var measXpath = channelXpath + "/pt/COMBINED/" + GetElementType().DisplayName + "/";
            // Keys must be unique, because a duplicate throws ArgumentException when the
            // dictionary is built.
            var intervalTypes = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min"}, {IntervalType.RmsMax, "max"},
                {IntervalType.RmsAvg, "avg"}, {IntervalType.RmsAvgAgg, "avgA"}
            };

            var builder = new PQConcreteMeasurementsBuilder(_navigator, intervalTypes, measXpath, GetElementType().GetQuantityType());
            List = builder.BuildChannels();
        }
    }
}
