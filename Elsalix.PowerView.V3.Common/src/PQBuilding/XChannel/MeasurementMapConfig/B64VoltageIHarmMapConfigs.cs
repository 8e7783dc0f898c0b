/*
 * Builds two measurement maps for one voltage interharmonic from a flat float sequence. Init(Info)
 * makes a HarmMax and a HarmAvg measurement tied to info.Xpath. It wraps each in a
 * PQMeasurementMapContainer64 whose delegate reads one float at a stride of two per index. The
 * path-based Init overload is rejected, so this class works only through Init(Info).
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    /// <summary>
    /// Voltage interharmonics with a fixed two-value stride of max 10 s followed by avg 10 min.
    /// </summary>
    public class B64VoltageIHarmMapConfigs : BaseMapConfigs
    {
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.VoltageInterHarmonic;
        }

        protected override void Init(string channelXpath)
        {
            // Always throws; only the Info overload yields containers.
            throw new NotSupportedException();
        }

        protected override void Init(Info info)
        {
            // Captured through offset by both delegates; the index is only applied when a delegate
            // is called with the floats.
            var harmonicnumber = info.Index;

            var rms10sMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmMax, info.Xpath)
                .WithQuantityType(QuantityType.VoltageInterHarmonic)
                .WithDefaultUnitOrPercent(info.Xpath)
                .Build();

            var rmsMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmAvg, info.Xpath)
                .WithQuantityType(QuantityType.VoltageInterHarmonic)
                .WithDefaultUnitOrPercent(info.Xpath)
                .Build();

            // Example: index 5 reads floats 10 and 11.
            var offset = harmonicnumber * 2;

            // The stride of two must equal the number of containers here; adding a third value
            // without changing the stride would make each index read part of the next one.
            List = new List<IMeasurementMapContainer>
            {
                new PQMeasurementMapContainer64(floats => floats[offset + 0], rms10sMeasurement, info.Xpath),
                new PQMeasurementMapContainer64(floats => floats[offset + 1], rmsMeasurement, info.Xpath),
            };
        }
    }
}
