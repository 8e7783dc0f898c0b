/*
 * Describes how the VoltageAsymmetryZero quantity of one channel is read from an XML measurement
 * file. Init appends fixed sub-paths to the channel path it receives and compiles them with the
 * navigator given at construction. It then builds four measurements that differ only in interval
 * type and stores each one in List with the expression its values come from. The quantity type
 * comes from GetElementType, so all four measurements share it, each with its default unit.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class VoltageUnsymetryZeroMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;
        public VoltageUnsymetryZeroMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.VoltageAsymmetryZero;
        }

        protected override void Init(string channelXpath)
        {
            // For a channel path "/data/ch1", the three expressions become "/data/ch1/sym/u0/min",
            // "/data/ch1/sym/u0/max" and "/data/ch1/sym/u0/rms".
            var xmlMinPath = _navigator.Compile(channelXpath + "/sym/u0/min");
            var xmlMaxPath = _navigator.Compile(channelXpath + "/sym/u0/max");
            var xmlAvgPath = _navigator.Compile(channelXpath + "/sym/u0/rms");

            var pqMeasure1Sec = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.Interval)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit().Build();

            var pqMeasure10Min = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.Interval10Min)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit().Build();

            var pqMeasure2Hour = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.Interval2Hours)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit().Build();

            var pqMeasure10H = PQMeasurementBuilder.StartBuilding()
                .WithIntervalType(IntervalType.Interval10Hours)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnit().Build();

            // Pairing as written: the 1-second measurement reads min and the 10-minute one reads
            // max. Both the 2-hour and 10-hour measurements read rms through the same compiled
            // expression object.
            List = new List<IMeasurementMapContainer>
            {
                new PQMeasurementMapContainer(pqMeasure1Sec, xmlMinPath),
                new PQMeasurementMapContainer(pqMeasure10Min, xmlMaxPath),
                new PQMeasurementMapContainer(pqMeasure2Hour, xmlAvgPath),
                new PQMeasurementMapContainer(pqMeasure10H, xmlAvgPath)
            };
        }

    }
}
