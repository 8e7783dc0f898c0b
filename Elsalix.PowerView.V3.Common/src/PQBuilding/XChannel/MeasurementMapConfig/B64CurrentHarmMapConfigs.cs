/*
 * Builds the measurement containers for a current-harmonic record whose values arrive as one flat
 * float array. Each container pairs a PQ measurement with a lambda that picks its value by index.
 * Only the Info overload of CreateMeasurements works here, because the path-only Init throws
 * NotSupportedException. A path containing HARMONICS_THD gets a single 3 s average read at the
 * harmonic index itself. Any other path gets three readings, laid out three floats per harmonic.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class B64CurrentHarmMapConfigs:BaseMapConfigs
    {
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.CurrentHarmonic;
        }

        protected override void Init(string channelXpath)
        {
            // CreateMeasurements(string) reaches this line, so callers must pass an Info that
            // carries the harmonic index.
            throw new NotSupportedException();
        }

        protected override void Init(Info info)
        {
            var harmNum = info.Index;

            // The check is ordinal and case-sensitive, so only the exact upper-case marker selects
            // the single-value layout.
            if (info.Xpath.Contains("HARMONICS_THD"))
            {
                var pqMeasurement = PQMeasurementBuilder.StartBuilding()
                    .WithIntervalType(IntervalType.Avg3s)
                    .WithQuantityType(QuantityType.CurrentHarmonic)
                    .WithDefaultUnit()
                    .Build();

                List = new List<IMeasurementMapContainer>()
                {
                    new PQMeasurementMapContainer64(floats => floats[harmNum], pqMeasurement, info.Xpath)
                };

                return;
            }

            var rms10sMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmMax, info.Xpath)
                .WithQuantityType(QuantityType.CurrentHarmonic)
                .WithDefaultUnitOrPercent(info.Xpath)
                .Build();

            var rmsMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmAvg, info.Xpath)
                .WithQuantityType(QuantityType.CurrentHarmonic)
                .WithDefaultUnitOrPercent(info.Xpath)
                .Build();

            var rms12Measurement = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.Avg3s, info.Xpath)
                .WithQuantityType(QuantityType.CurrentHarmonic)
                .WithDefaultUnitOrPercent(info.Xpath)
                .Build();

            // The stride is fixed at three, so harmonic 4 reads HarmMax from floats[12], HarmAvg
            // from floats[13] and Avg3s from floats[14].
            List = new List<IMeasurementMapContainer>
            {
                new PQMeasurementMapContainer64(floats => floats[harmNum * 3 + 0], rms10sMeasurement, info.Xpath),
                new PQMeasurementMapContainer64(floats => floats[harmNum * 3 + 1], rmsMeasurement,  info.Xpath),
                new PQMeasurementMapContainer64(floats => floats[harmNum * 3 + 2], rms12Measurement, info.Xpath),
            };
        }
    }
}
