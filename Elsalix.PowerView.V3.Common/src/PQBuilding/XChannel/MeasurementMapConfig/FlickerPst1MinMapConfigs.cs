/*
 * Maps the one-minute short-term flicker readings of one channel onto PQ measurements. Init uses
 * two PQConcreteMeasurementsBuilder passes over the same element path, one for the values and one
 * for the flag. The first pass sets List and the second appends to it, so the order of the two
 * passes matters.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class FlickerPst1MinMapConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public FlickerPst1MinMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.FlickerPst1Min;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            var mainXpath = channelXpath + "/" + GetElementType().DisplayName + "/";

            // Dictionary keys are unique, so each interval type yields at most one channel;
            // RmsAvgAgg reuses the "rms" node rather than a separate aggregated child.
            var configs = new Dictionary<IntervalType, string>
                          {
                              { IntervalType.RmsMin, "min" },
                              { IntervalType.RmsMax, "max" },
                              { IntervalType.RmsAvg, "rms" },
                              { IntervalType.RmsAvgAgg, "rms" }
                          };

            var aggregatedBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, quantityType);

            // Must run before the AddRange below, which needs List already set.
            List = aggregatedBuilder.BuildChannels();

            configs = new Dictionary<IntervalType, string>
                      {
                          { IntervalType.RmsAvg, "flag" },
                      };
            // The flag uses QuantityType.FlickerFlags, not the flicker quantity, and reads from
            // the same element path.
            var flagBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, QuantityType.FlickerFlags);
            List.AddRange(flagBuilder.BuildChannels());
        }
    }
}
