/*
 * Builds the measurement map containers for one voltage interharmonic, one container for each
 * interval the mask supports, checked as 1 min and then 10 min. Each container reads a float array
 * at consecutive slots, starting at the info index times the number of supported intervals.
 * Example: with both intervals supported and index 5, the base is 10, so 1 min reads slot 10 and
 * 10 min reads slot 11. With only 10 min supported, the base is 5 and 10 min reads slot 5.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.PQ;
namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{

    internal class B64VoltageIHarmDetailedMapConfigs : B64VoltageIHarmMapConfigs
    {
        #region private variable 

        private readonly IHarmonicQuantityMask _harmonicQuantityMask;

        #endregion



        public B64VoltageIHarmDetailedMapConfigs(IHarmonicQuantityMask harmonicQuantityMask)
        {
            _harmonicQuantityMask = harmonicQuantityMask;
        }


        protected override void Init(BaseMapConfigs.Info info)
        {
            // Base slot of this interharmonic's block; each block is as wide as the number of
            // supported intervals.
            var j = info.Index * _harmonicQuantityMask.GetNumberOfSupportedIntervals();

            // Replaces List on every call, so only the containers from the latest info remain.
            List = new List<IMeasurementMapContainer>();

            if (_harmonicQuantityMask.IsIntervalSupported(IntervalType.Interval1Min))
            {
                var pqMeasurement = PQMeasurementBuilder
                                    .StartBuilding()
                                    .WithAttributeBasedInterval(IntervalType.Interval1Min, info.Xpath)
                                    .WithQuantityType(GetElementType().GetQuantityType())
                                    .WithDefaultUnitOrPercent(info.Xpath)
                                    .Build();
                // The lambda captures a copy, so the j++ below does not change the slot this
                // lambda reads.
                var offset = j;
                List.Add(new PQMeasurementMapContainer64(floatList => floatList[offset], pqMeasurement, info.Xpath));

                j++;
            }

            if (_harmonicQuantityMask.IsIntervalSupported(IntervalType.Interval10Min))
            {
                var pqMeasurement = PQMeasurementBuilder
                                    .StartBuilding()
                                    .WithAttributeBasedInterval(IntervalType.Interval10Min, info.Xpath)
                                    .WithQuantityType(GetElementType().GetQuantityType())
                                    .WithDefaultUnitOrPercent(info.Xpath)
                                    .Build();
                var offset = j;
                List.Add(new PQMeasurementMapContainer64(floatList => floatList[offset], pqMeasurement, info.Xpath));
            }
        }
    }

}
