/*
 * Builds at most one channel for the negative power harmonic, and only through the Info overload
 * of Init, since the string overload throws. The channel is made only when the mask supports
 * HarmAvg. It reads its value at a position computed from the Info index and the mask's count of
 * supported intervals.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class PowerHarmonicsNegativeMapConfigs : BaseMapConfigs
    {
        private readonly IHarmonicQuantityMask _harmonicQuantityMask;

        public PowerHarmonicsNegativeMapConfigs(IHarmonicQuantityMask harmonicQuantityMask)
        {
            _harmonicQuantityMask = harmonicQuantityMask;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.PowerHarmonicNegative;
        }

        protected override void Init(string channelXpath)
        {
            // Any caller that uses the path-only overload gets NotSupportedException. The Info
            // overload is the one that fills List.
            throw new NotSupportedException();
        }

        protected override void Init(Info info)
        {
            // List starts empty, so when HarmAvg is unsupported it stays an empty list rather than
            // null.
            List = new List<IMeasurementMapContainer>();

            //----- Attribute based: ------------------------------------------------------------
            var offset1 = info.Index*_harmonicQuantityMask.GetNumberOfSupportedIntervals();

            if (_harmonicQuantityMask.IsIntervalSupported(IntervalType.HarmAvg))
            {
                var mp1 = PQMeasurementBuilder.StartBuilding()
                    .WithAttributeBasedInterval(IntervalType.HarmAvg, info.Xpath)
                    .WithQuantityType(GetElementType().GetQuantityType())
                    .WithDefaultUnitOrPercent(info.Xpath)
                    .Build();

               
                // The lambda captures the local offset1, so this container keeps the offset from
                // its own call.
                List.Add(new PQMeasurementMapContainer64(x => x[offset1], mp1, info.Xpath));
            }
        }
    }
}
