/*
 * Builds at most one channel for the positive power harmonic, and only through the Info overload
 * of Init, since the string overload throws. When the mask supports HarmAvg, one container is
 * added. Its selector reads the value at the Info index times the mask's number of supported
 * intervals.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Enumeration;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml;

namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig
{
    public class PowerHarmonicsPositiveMapConfigs : BaseMapConfigs
    {
        private readonly IHarmonicQuantityMask _harmonicQuantityMask;

        public PowerHarmonicsPositiveMapConfigs(IHarmonicQuantityMask harmonicQuantityMask)
        {
            _harmonicQuantityMask = harmonicQuantityMask;
        }

        protected override GeneralRecordXmlElementType GetElementType()
        {
            return GeneralRecordXmlElementType.PowerHarmonicPositive;
        }

        protected override void Init(string channelXpath)
        {
            // Path-only initialisation throws NotSupportedException; the Info overload is the
            // working one.
            throw new NotSupportedException();
        }

        protected override void Init(Info info)
        {
            // A fresh empty list is assigned first, so List is empty, not null, when HarmAvg is
            // unsupported.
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

               
                // The selector captures offset1 from this call, so every container built here
                // indexes its own fixed position.
                List.Add(new PQMeasurementMapContainer64(x => x[offset1], mp1, info.Xpath));
            }
        }
    }
}
