/*
 * Builds the RMS voltage measurement channels under the channel's rms element. Init maps min, max
 * and rms to their interval types, then probes the navigator for an rmsA node to choose the tag
 * for the aggregated average. It passes the map, the base path, the quantity type and the stored
 * navigator to PQConcreteMeasurementsBuilder, whose channels replace List.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class VoltageMapConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public VoltageMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override void Init(string channelXpath)
        {
            GeneralRecordXmlElementType type = GetElementType();

            var quantityType = type.GetQuantityType();

            string baseXpath = $"{channelXpath}/rms/";

            var subintervalTagDictionary = new Dictionary<IntervalType, string>
            {
                {IntervalType.RmsMin, "min" },
                {IntervalType.RmsMax, "max" },
                {IntervalType.RmsAvg, "rms" }
            };

            // Concatenation gives the path …/rms/rmsA, the node checked for below.
            var rmsBackwardsCompatible = _navigator.Compile($"{baseXpath}rmsA");
            // If rmsA is present, RmsAvgAgg reads it. If it is missing, RmsAvgAgg falls back to
            // rms, so for a channel with only min, max and rms both averages read rms/rms.
            if (_navigator.SelectSingleNode(rmsBackwardsCompatible) != null)
            {
                subintervalTagDictionary.Add(IntervalType.RmsAvgAgg, "rmsA");
            }
            else
            {
                subintervalTagDictionary.Add(IntervalType.RmsAvgAgg, "rms");
            }

            var pqConcreteMeasurementsBuilder = new PQConcreteMeasurementsBuilder(_navigator, subintervalTagDictionary, baseXpath, quantityType);
            List = pqConcreteMeasurementsBuilder.BuildChannels();
        }

        protected override GeneralRecordXmlElementType GetElementType() => GeneralRecordXmlElementType.Voltage;
    }
}
