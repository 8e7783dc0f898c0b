/*
 * Maps a channel's 200 ms frequency readings onto three PQ measurements through
 * PQConcreteMeasurementsBuilder. The readings come from the element named by the element type's
 * DisplayName under channelXpath.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class Frequency200MsMeasurementMapConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public Frequency200MsMeasurementMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            var mainXpath = channelXpath + "/" + GetElementType().DisplayName + "/";
            // There is no RmsAvg entry, and the aggregated value reads "avgA", so only min, max
            // and RmsAvgAgg channels are produced.
            var configs = new Dictionary<IntervalType, string>
                          {
                              { IntervalType.RmsMin, "min" },
                              { IntervalType.RmsMax, "max" },
                              { IntervalType.RmsAvgAgg, "avgA" },
                          };

            var aggregatedBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, quantityType);

            // List is replaced wholesale by whatever the builder returns for these three entries.
            List = aggregatedBuilder.BuildChannels();
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.Frequency200Ms;
        }
    }
}
