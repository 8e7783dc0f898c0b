/*
 * Maps the negative-sequence current of one channel onto min, max, average and aggregated-average
 * measurements read under sym/Im. The stored FileVersion chooses the aggregated source.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class NegativeSequenceCurrentMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        private readonly FileVersion    _fileVersion;

        public NegativeSequenceCurrentMapConfig(XPathNavigator navigator, FileVersion fileVersion)
        {
            _navigator = navigator;
            _fileVersion = fileVersion;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.NegativeSequenceCurrent;
        }

        protected override void Init(string channelXpath)
        {
            var quantityType = GetElementType().GetQuantityType();
            var mainXpath = channelXpath + "/sym/Im/";

            // RmsAvgAgg is missing here and added below; putting it in this initializer too would
            // make the later Add throw ArgumentException for a duplicate key.
            var configs = new Dictionary<IntervalType, string>
                          {
                              { IntervalType.RmsMin, "min" },
                              { IntervalType.RmsMax, "max" },
                              { IntervalType.RmsAvg, "rms" }
                          };

            // InstrumentId 1 with FirmwareId 0, 1 or 2 reads RmsAvgAgg from "rms", the same node
            // as RmsAvg; any other instrument, or firmware 3 and up, reads "rmsA".
            if(_fileVersion.InstrumentId == 1 && _fileVersion.FirmwareId <= 2)
                configs.Add(IntervalType.RmsAvgAgg, "rms");
            else
                configs.Add(IntervalType.RmsAvgAgg, "rmsA");

            var aggregatedBuilder = new PQConcreteMeasurementsBuilder(_navigator, configs, mainXpath, quantityType);

            List = aggregatedBuilder.BuildChannels();
        }
    }
}
