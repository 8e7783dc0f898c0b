/*
 * Maps the positive-sequence voltage channel to min, max, aggregated and fast measurements. Init
 * pairs each interval type with a child node name, and hands the pairs to the shared concrete
 * measurements builder. The navigator given to the constructor is passed on to that builder
 * together with the caller's channel path.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    /// <summary>
    /// Maps the positive-sequence voltage under "sym/Up" to min, max, rms and fast measurements.
    /// </summary>
    public class PositiveSequenceVoltageMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public PositiveSequenceVoltageMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.PositiveSequenceVoltage;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            // The path is fixed to "sym/Up" and is not built from the display name, so renaming
            // the element type does not move these queries.
            var mainXpath = channelXpath + "/sym/Up/";

            // The fast interval reads "rms", the same node as AGGREGATED, for every file version.
            var configs = new Dictionary<IntervalType, string>
                          {
                              { IntervalType.RmsMin, "min" },
                              { IntervalType.RmsMax, "max" },
                              { IntervalType.RmsAvg, "rms" },
                              { IntervalType.RmsAvgAgg, "rms" }
                          };

            var aggregatedBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, quantityType);

            // Each call to Init replaces List rather than appending to it.
            List = aggregatedBuilder.BuildChannels();
        }
    }
}
