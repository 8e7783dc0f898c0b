/*
 * Maps the negative-sequence current unbalance of one channel onto four PQ measurements, all read
 * from children of sym/im under channelXpath. Min, max and rms go to RmsMin, RmsMax and RmsAvg.
 * The RmsAvgAgg measurement reads rmsA, except for files whose FileVersion matches the older
 * instrument firmware test, where it reads rms again. The constructor only stores the navigator
 * and file version for Init to use.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class CurrentUnsymetryNegativeMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        /// <summary>
        /// Only InstrumentId and FirmwareId are read from it, and only to choose the query behind
        /// RmsAvgAgg.
        /// </summary>
        private readonly FileVersion    _fileVersion;

        public CurrentUnsymetryNegativeMapConfig(XPathNavigator navigator, FileVersion fileVersion)
        {
            _navigator = navigator;
            _fileVersion = fileVersion;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.CurrentAsymmetryNegative;
        }

        protected override void Init(string channelXpath)
        {
            // XPath names are case-sensitive, so "im" here and the "Im" used by the
            // sequence-current configs are different elements.
            var min95XpathQuery = _navigator.Compile(channelXpath + "/sym/im/min");
            var max95XpathQuery = _navigator.Compile(channelXpath + "/sym/im/max");
            var aggregatedXpathQuery = _navigator.Compile(channelXpath + "/sym/im/rms");
            var aggregatedDcmpXpathQuery = _navigator.Compile(channelXpath + "/sym/im/rmsA");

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

            // Worked cases: InstrumentId 1 with FirmwareId 2 takes the rms query, so RmsAvg and
            // RmsAvgAgg are filled from the same node; InstrumentId 1 with FirmwareId 3, or
            // InstrumentId 2 with any firmware, keeps rmsA.
            var compiled = aggregatedDcmpXpathQuery;
            if (_fileVersion.InstrumentId == 1 && _fileVersion.FirmwareId <= 2) { // For other xChannel's this one is always use rms A!!!
               compiled = aggregatedXpathQuery;
            }

            // All four queries are compiled before this choice, so a channelXpath that breaks the
            // rmsA query throws from Compile even when that query ends up unused.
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
