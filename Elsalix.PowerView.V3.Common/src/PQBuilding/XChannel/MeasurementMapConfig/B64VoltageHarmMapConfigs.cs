/*
 * Turns one voltage-harmonic entry of a packed float array into measurement containers, which read
 * their value from each record through stored lambdas. Init(Info) fills List: a path holding
 * HARMONICS_THD gives one Avg3s container that reads the float at the index itself, and any other
 * path gives a max container and an avg container two floats apart.
 * B64VoltageHarmDetailedMapConfigs derives from it and replaces Init(Info) with a mask-driven
 * stride.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    /// <summary>
    /// Voltage harmonics with a fixed two-value stride: max 10 s, then avg 10 min, and no 3 s
    /// value.
    /// </summary>
    public class B64VoltageHarmMapConfigs : BaseMapConfigs
    {
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.VoltageHarmonic;
        }

        protected override void Init(string channelXpath)
        {
            // Only the index-based Init(Info) builds containers here; a path-only call throws, so
            // the caller must supply an Info.
            throw new NotSupportedException();
        }

        protected override void Init(Info info)
        {
            var harmonicnumber = info.Index;
            // THD data keeps one value per index, so no stride is applied.
            if (info.Xpath.Contains("HARMONICS_THD"))
            {
                var pqMeasurement = PQMeasurementBuilder.StartBuilding()
                    .WithIntervalType(IntervalType.Avg3s)
                    .WithQuantityType(GetElementType().GetQuantityType())
                    .WithDefaultUnit()
                    .Build();

                List = new List<IMeasurementMapContainer>()
            {
                new PQMeasurementMapContainer64(floats => floats[harmonicnumber], pqMeasurement, info.Xpath)
            };

                return;
            }


            // Both measurements take their interval from attributes at info.Xpath and choose unit
            // or percent by that path, unlike the THD case, which uses a fixed Avg3s interval and
            // the default unit.
            var rms10sMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmMax, info.Xpath)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnitOrPercent(info.Xpath)
                .Build();

            var rmsMeasurement = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmAvg, info.Xpath)
                .WithQuantityType(GetElementType().GetQuantityType())
                .WithDefaultUnitOrPercent(info.Xpath)
                .Build();

            // Example: harmonic 3 reads floats 6 and 7.
            var harmonicOffset = harmonicnumber * 2;

            // Slot +0 must hold the max value and +1 the avg value; swapping them would label each
            // record's values with the wrong interval.
            List = new List<IMeasurementMapContainer>()
            {
                new PQMeasurementMapContainer64(floats => floats[harmonicOffset + 0], rms10sMeasurement, info.Xpath),
                new PQMeasurementMapContainer64(floats => floats[harmonicOffset + 1], rmsMeasurement,  info.Xpath),
            };
        }
    }
}
