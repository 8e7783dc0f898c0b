/*
 * Maps the zero-sequence current unbalance of one channel onto min, max, average and
 * aggregated-average measurements read from children of sym/i0 under channelXpath. It follows the
 * same four-container layout as the negative-sequence unbalance config. The stored FileVersion
 * decides whether RmsAvgAgg reads rmsA or falls back to rms.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class CurrentUnsymetryZeroMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        /// <summary>
        /// Consulted only in Init, for the InstrumentId and FirmwareId test that picks the
        /// RmsAvgAgg source.
        /// </summary>
        private readonly FileVersion    _fileVersion;

        public CurrentUnsymetryZeroMapConfig(XPathNavigator navigator, FileVersion fileVersion)
        {
            _navigator = navigator;
            _fileVersion = fileVersion;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.CurrentAsymmetryZero;
        }

        protected override void Init(string channelXpath)
        {
            // The four children min, max, rms and rmsA sit under the same i0 element; only rmsA
            // may go unused.
            var min95XpathQuery = _navigator.Compile(channelXpath + "/sym/i0/min");
            var max95XpathQuery = _navigator.Compile(channelXpath + "/sym/i0/max");
            var aggregatedXpathQuery = _navigator.Compile(channelXpath + "/sym/i0/rms");
            var aggregatedDcmpXpathQuery = _navigator.Compile(channelXpath + "/sym/i0/rmsA");

            var aggregated95MinMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.RmsMin)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            var aggregated95MaxMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.RmsMax)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            var aggregatedMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.RmsAvg)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit()
                .Build();

            var aggregatedDcmpMeasurement = PQMeasurementBuilder.StartBuilding()
              .WithIntervalType(IntervalType.RmsAvgAgg)
              .WithQuantityType(GetElementType().GetQuantityType())
              .WithDefaultUnit()
              .Build();

            // Example: InstrumentId 1 with FirmwareId 0, 1 or 2 reads the aggregated value from
            // rms, the same node as RmsAvg; FirmwareId 3 or another InstrumentId reads rmsA.
            var compiled = aggregatedDcmpXpathQuery;
            if (_fileVersion.InstrumentId == 1 && _fileVersion.FirmwareId <= 2) { // For other xChannel's this one is always use rms A!!!
                compiled = aggregatedXpathQuery;
            }

            // Order is min, max, rms, then the chosen aggregated query, and each measurement stays
            // tied to the query beside it.
            List = new List<IMeasurementMapContainer>
                   {
                       new PQMeasurementMapContainer(aggregated95MinMeasurement,
                           min95XpathQuery),
                       new PQMeasurementMapContainer(aggregated95MaxMeasurement,
                           max95XpathQuery),
                       new PQMeasurementMapContainer(aggregatedMeasurement,
                           aggregatedXpathQuery),
                       new PQMeasurementMapContainer(aggregatedDcmpMeasurement,
                           compiled)
                   };
        }
    }
}
