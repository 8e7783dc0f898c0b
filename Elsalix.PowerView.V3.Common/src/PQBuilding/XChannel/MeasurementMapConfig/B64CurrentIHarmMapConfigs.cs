/*
 * Builds three measurement maps for one current interharmonic, reading its values from a flat
 * float sequence rather than from child elements. Init(Info) builds one measurement for each of
 * HarmMax, HarmAvg and Avg3s, all tied to info.Xpath. Each measurement is wrapped in a
 * PQMeasurementMapContainer64 whose delegate picks its float at a stride of three per index. The
 * string overload of Init only throws, so this class works only through Init(Info).
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    /// <summary>
    /// Current interharmonics with the same fixed three-value stride as the current harmonics.
    /// </summary>
    public class B64CurrentIHarmMapConfigs:BaseMapConfigs
    {
        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.CurrentInterHarmonic;
        }

        protected override void Init(string channelXpath)
        {
            // Always throws, so any caller that goes through the path-based Init fails here
            // instead of getting an empty List.
            throw new NotSupportedException();
        }

        protected override void Init(Info info)
        {
            // Copied into a local that all three delegates capture. The index is computed each
            // time a delegate runs, so a float sequence shorter than harmNum * 3 + 3 fails at that
            // point, not during Init.
            var harmNum = info.Index;

            // The same builder chain is used three times, changing only the interval type. Each
            // result must stay at the offset matching its position in the stride below.
            var rms10s = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmMax, info.Xpath)
                .WithQuantityType(QuantityType.CurrentInterHarmonic)
                .WithDefaultUnitOrPercent(info.Xpath)
                .Build();

            var rms = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.HarmAvg, info.Xpath)
                .WithQuantityType(QuantityType.CurrentInterHarmonic)
                .WithDefaultUnitOrPercent(info.Xpath)
                .Build();

            var rms12 = PQMeasurementBuilder.StartBuilding()
                .WithAttributeBasedInterval(IntervalType.Avg3s, info.Xpath)
                .WithQuantityType(QuantityType.CurrentInterHarmonic)
                .WithDefaultUnitOrPercent(info.Xpath)
                .Build();

            // Example: index 2 reads floats 6, 7 and 8, in the order max 10 s, avg 10 min and avg
            // 3 s.
            List = new List<IMeasurementMapContainer>
            {
                new PQMeasurementMapContainer64(floats => floats[harmNum * 3 + 0], rms10s,   info.Xpath),
                new PQMeasurementMapContainer64(floats => floats[harmNum * 3 + 1], rms,    info.Xpath),
                new PQMeasurementMapContainer64(floats => floats[harmNum * 3 + 2], rms12,  info.Xpath),
            };
        }
    }
}
