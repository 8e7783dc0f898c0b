/*
 * Maps the long-term flicker readings of one channel onto PQ measurements under the element named
 * by the element type's DisplayName. Init first builds min, max, rms and aggregated-rms channels
 * with the flicker quantity and assigns them to List. It then appends one flag channel built by a
 * second builder, so List must be assigned before AddRange.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class FlickerPltMapConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FlickerPltMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FlickerPlt;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            var mainXpath = channelXpath + "/" + GetElementType().DisplayName + "/";

            // Keys are interval types and values child element names; RmsAvg and RmsAvgAgg both
            // name "rms", so one XML node feeds two measurements.
            var configs = new Dictionary<IntervalType, string>
                          {
                              { IntervalType.RmsMin, "min" },
                              { IntervalType.RmsMax, "max" },
                              { IntervalType.RmsAvg, "rms" },
                              { IntervalType.RmsAvgAgg, "rms" }
                          };

            var aggregatedBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, quantityType);

            List = aggregatedBuilder.BuildChannels();

            configs = new Dictionary<IntervalType, string>
                      {
                          { IntervalType.RmsAvg, "flag" },
                      };
            // The flag is built with QuantityType.FlickerFlags instead of the flicker quantity, so
            // it lands in a different quantity than the values it accompanies.
            var flagBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, QuantityType.FlickerFlags);
            // AddRange appends, so the flag channel always follows the value channels in List.
            List.AddRange(flagBuilder.BuildChannels());
        }
    }
}
