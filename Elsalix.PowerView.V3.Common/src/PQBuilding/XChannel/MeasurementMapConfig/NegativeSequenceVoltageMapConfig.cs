/*
 * Holds two sequence-component configs, and each passes a four-entry dictionary to
 * PQConcreteMeasurementsBuilder. The voltage config reads min, max and rms under sym/Um and feeds
 * RmsAvgAgg from rms as well. The positive-sequence current config reads under sym/Ip. Like the
 * negative-sequence current config, it picks rms or rmsA for RmsAvgAgg from its FileVersion.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class NegativeSequenceVoltageMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public NegativeSequenceVoltageMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.NegativeSequenceVoltage;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            var mainXpath = channelXpath + "/sym/Um/";

            // RmsAvgAgg reuses "rms", so both average measurements come from the same node for
            // every file; this class takes no FileVersion and has no version branch.
            var configs = new Dictionary<IntervalType, string>
                          {
                              { IntervalType.RmsMin, "min" },
                              { IntervalType.RmsMax, "max" },
                              { IntervalType.RmsAvg, "rms" },
                              { IntervalType.RmsAvgAgg, "rms" }
                          };

            var aggregatedBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, quantityType);

            List = aggregatedBuilder.BuildChannels();
        }
    }

    /// <summary>
    /// Positive-sequence counterpart of NegativeSequenceCurrentMapConfig: same intervals and
    /// version rule, read from sym/Ip instead of sym/Im.
    /// </summary>
    public class PositiveSequenceCurrentMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        private readonly FileVersion    _fileVersion;

        public PositiveSequenceCurrentMapConfig(XPathNavigator navigator, FileVersion fileVersion)
        {
            _navigator = navigator;
            _fileVersion = fileVersion;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.PositiveSequenceCurrent;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            var mainXpath = channelXpath + "/sym/Ip/";

            // RmsAvgAgg is added after the version check below; listing it here as well would make
            // that Add throw ArgumentException.
            var configs = new Dictionary<IntervalType, string>
                          {
                              { IntervalType.RmsMin, "min" },
                              { IntervalType.RmsMax, "max" },
                              { IntervalType.RmsAvg, "rms" }
                          };

            // Example: InstrumentId 1 with FirmwareId 1 maps RmsAvgAgg to "rms"; InstrumentId 1
            // with FirmwareId 4 maps it to "rmsA".
            if(_fileVersion.InstrumentId == 1 && _fileVersion.FirmwareId <= 2)
                configs.Add(IntervalType.RmsAvgAgg, "rms");
            else
                configs.Add(IntervalType.RmsAvgAgg, "rmsA");

            var aggregatedBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, quantityType);

            List = aggregatedBuilder.BuildChannels();
        }
    }
}
