/*
 * Maps a channel's voltage crest factor readings onto min, max, average and aggregated-average
 * measurements. The readings come from the element named by the element type's DisplayName.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class VoltageCrestMapConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public VoltageCrestMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.VoltageCrestFactor;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            var mainXpath = channelXpath + "/" + GetElementType().DisplayName + "/";

            // Both RmsAvg and RmsAvgAgg read the "avg" child, so the two average channels carry
            // the same node's value.
            var configs = new Dictionary<IntervalType, string>
                          {
                              { IntervalType.RmsMin, "min" },
                              { IntervalType.RmsMax, "max" },
                              { IntervalType.RmsAvg, "avg" },
                              { IntervalType.RmsAvgAgg, "avg" }
                          };

            var aggregatedBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, quantityType);

            List = aggregatedBuilder.BuildChannels();
        }
    }
}
