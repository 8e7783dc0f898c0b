/*
 * Builds the zero sequence voltage channels from the sym/Uo element under a channel. Init maps
 * four interval types to tags and passes them, with the quantity type and the stored navigator, to
 * PQConcreteMeasurementsBuilder, whose channels replace List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class ZeroSequenceVoltageMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public ZeroSequenceVoltageMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.ZeroSequenceVoltage;

        protected override void Init(string channelXpath)
        {
            GeneralRecordXmlElementType type = GetElementType();

            var quantityType = type.GetQuantityType();


            // The trailing slash lets each tag complete the path, for example sym/Uo/rms.
            var baseXpath = $"{channelXpath}/sym/Uo/";

            // RmsAvg and RmsAvgAgg both map to rms with no check for an rmsA node, unlike
            // VoltageMapConfigs. Duplicate values are allowed because the keys are interval types.
            var subintervalTagDictionary = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min" },
                {IntervalType.RmsMax, "max" },
                {IntervalType.RmsAvg, "rms" },
                {IntervalType.RmsAvgAgg, "rms" }
            };

            var pqConcreteMeasurementsBuilder = new PQConcreteMeasurementsBuilder(_navigator, subintervalTagDictionary, baseXpath, quantityType);
            List = pqConcreteMeasurementsBuilder.BuildChannels();
        }
    }
}
