/*
 * Maps the short-term flicker readings of one channel onto PQ measurements. A first builder turns
 * min, max and rms children into four value channels and assigns them to List. A second builder
 * reads the flag child as a single RmsAvg channel and appends it. Both builders share the
 * navigator and the path under the element's DisplayName.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class FlickerPstMapConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FlickerPstMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FlickerPst;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            var mainXpath = channelXpath + "/" + GetElementType().DisplayName + "/";

            // "rms" appears twice, so RmsAvg and RmsAvgAgg get identical source nodes for every
            // file.
            var configs = new Dictionary<IntervalType, string>
                          {
                              { IntervalType.RmsMin, "min" },
                              { IntervalType.RmsMax, "max" },
                              { IntervalType.RmsAvg, "rms" },
                              { IntervalType.RmsAvgAgg, "rms" }
                          };

            var aggregatedBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, quantityType);

            List = aggregatedBuilder.BuildChannels();

            // The reused variable now holds a one-entry map: only the flag child is read, under
            // RmsAvg.
            configs = new Dictionary<IntervalType, string>
                      {
                          { IntervalType.RmsAvg, "flag" },
                      };
            // The flag channel is reported as QuantityType.FlickerFlags and sits beside the
            // flicker values under the same element.
            var flagBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, QuantityType.FlickerFlags);
            List.AddRange(flagBuilder.BuildChannels());
        }
    }
}
