/*
 * Maps current-harmonic XML values to PQ measurements. It compiles XPath expressions against the
 * injected navigator and pairs each one with a measurement in a PQMeasurementMapContainer. A
 * channel path containing HARMONICS_THD yields one 3 s average read from the path itself. Any
 * other path yields three measurements read from its max, rms and rmsA children. Values are found
 * by XPath, not by float index as in the B64 maps, and Init(Info) is not overridden, so only the
 * path overload of CreateMeasurements fills List.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class CurrentHarmonicMapConfig : BaseMapConfigs
    {
        private readonly XPathNavigator _navigator;

        public CurrentHarmonicMapConfig(XPathNavigator navigator)
        {
            _navigator = navigator;
        }
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.CurrentHarmonic;
        }

        protected override void Init(string channelXpath)
        {
            if (channelXpath.Contains("HARMONICS_THD"))
            {
                // Compile throws XPathException for a malformed path, and in that case List keeps
                // its earlier value.
                var xPathExpression = _navigator.Compile(channelXpath);

                var pqMeasurement = PQMeasurementBuilder.StartBuilding()
                    .WithIntervalType(IntervalType.Avg3s)
                    .WithQuantityType(QuantityType.CurrentHarmonic)
                    .WithDefaultUnit()
                    .Build();

                List = new List<IMeasurementMapContainer>
                {
                    new PQMeasurementMapContainer(pqMeasurement, xPathExpression)
                };
            }
            else
            {
                // The child order fixes the pairing: max goes with HarmMax, rms with HarmAvg and
                // rmsA with Avg3s, matching pqMeasurement1 to pqMeasurement3 below.
                var xPathExpression1 = _navigator.Compile(channelXpath + "/max");
                var xPathExpression2 = _navigator.Compile(channelXpath + "/rms");
                var xPathExpression3 = _navigator.Compile(channelXpath + "/rmsA");

                // The interval and unit steps receive the parent channel path, not the child paths
                // compiled above.
                var pqMeasurement1 = PQMeasurementBuilder.StartBuilding()
                    .WithAttributeBasedInterval(IntervalType.HarmMax, channelXpath)
                    .WithQuantityType(QuantityType.CurrentHarmonic)
                    .WithDefaultUnitOrPercent(channelXpath)
                    .Build();

                var pqMeasurement2 = PQMeasurementBuilder.StartBuilding()
                    .WithAttributeBasedInterval(IntervalType.HarmAvg, channelXpath)
                    .WithQuantityType(QuantityType.CurrentHarmonic)
                    .WithDefaultUnitOrPercent(channelXpath)
                    .Build();

                var pqMeasurement3 = PQMeasurementBuilder.StartBuilding()
                    .WithAttributeBasedInterval(IntervalType.Avg3s, channelXpath)
                    .WithQuantityType(QuantityType.CurrentHarmonic)
                    .WithDefaultUnitOrPercent(channelXpath)
                    .Build();

                List = new List<IMeasurementMapContainer>
                {
                    new PQMeasurementMapContainer(pqMeasurement1, xPathExpression1),
                    new PQMeasurementMapContainer(pqMeasurement2, xPathExpression2),
                    new PQMeasurementMapContainer(pqMeasurement3, xPathExpression3)
                };
            }
        }
    }
}
