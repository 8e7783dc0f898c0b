/*
 * Maps one channel's voltage harmonic data in one of two ways, chosen by the path passed in. A
 * path containing HARMONICS_THD is compiled as it stands and yields a single HarmAvg measurement.
 * Any other path is read as the parent of max and rms children. That case yields a max and an
 * average measurement, and the path also drives their interval and unit.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class VoltageHarmonicMapConfigs : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public VoltageHarmonicMapConfigs(XPathNavigator navigator)
        {
            _navigator = navigator;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.VoltageHarmonic;
        }

        protected override void Init(string channelXpath)
        {
            // string.Contains is an ordinal, case-sensitive substring test, so "harmonics_thd"
            // would fall through to the two-child branch.
            if(channelXpath.Contains("HARMONICS_THD"))
            {
                // The whole path is compiled unchanged, with no child step appended.
                var compiled =_navigator.Compile(channelXpath);
                var aggregated = PQMeasurementBuilder.StartBuilding()
                                                        .WithIntervalType(IntervalType.HarmAvg)
                                                        .WithQuantityType(GetElementType().GetQuantityType())
                                                        .WithDefaultUnit()
                                                        .Build();
                List = new List<IMeasurementMapContainer>
                           {
                               new PQMeasurementMapContainer(aggregated,
                                                             compiled)
                           };
                // Returning here keeps the two-query setup below from running on THD paths.
                return;
            }

            // aggregatedXpathQuery reads max and goes with aggregated95Measurement (HarmMax);
            // aggregatedDcmpXpathQuery reads rms and goes with aggregatedDcmpMeasurement
            // (HarmAvg).
            var aggregatedXpathQuery = _navigator.Compile(channelXpath + "/max");
            var aggregatedDcmpXpathQuery = _navigator.Compile(channelXpath + "/rms");

            // channelXpath is passed to both WithAttributeBasedInterval and
            // WithDefaultUnitOrPercent, so the same path that locates the data also decides each
            // measurement's interval and unit.
            var aggregated95Measurement = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmMax, channelXpath)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnitOrPercent(channelXpath)
                .Build();

            var aggregatedDcmpMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmAvg, channelXpath)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnitOrPercent(channelXpath)
                .Build();

            List = new List<IMeasurementMapContainer>
                        {
                            new PQMeasurementMapContainer(aggregated95Measurement,
                                aggregatedXpathQuery),
                            new PQMeasurementMapContainer(aggregatedDcmpMeasurement,
                                aggregatedDcmpXpathQuery)
                        };
        }
    }
}
