/*
 * Builds the measurement map containers for one current harmonic, each pulling its value from a
 * flat float array. An xpath containing "HARMONICS_THD" gets a single 10-minute measurement read
 * at the harmonic index itself. Any other xpath gets one container for each interval the mask
 * supports, checked as 1 min, then 10 min, then 2 h. These slots are packed one after another from
 * a base of index times the number of supported intervals. Example: with 1 min and 10 min
 * supported (2 intervals) and index 3, the base is 6, so 1 min reads slot 6 and 10 min reads slot
 * 7.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.PQ;
namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
    
    internal class B64CurrentHarmDetailedMapConfigs : B64CurrentHarmMapConfigs
    {
        #region private variable 

        /// <summary>
        /// Decides which intervals get a container and how many array slots each harmonic takes.
        /// </summary>
        private readonly IHarmonicQuantityMask _harmonicQuantityMask;

        #endregion


        public B64CurrentHarmDetailedMapConfigs(IHarmonicQuantityMask harmonicQuantityMask)
        {
            _harmonicQuantityMask = harmonicQuantityMask;
        }


        /// <summary>
        /// Replaces List on every call, so only the containers from the latest info remain.
        /// </summary>
        protected override void Init(BaseMapConfigs.Info info)
        {
            var harmonicNumber = info.Index;
            List = new List<IMeasurementMapContainer>();

            if (info.Xpath.Contains("HARMONICS_THD"))
            {
                var pqMeasurement = PQMeasurementBuilder
                                    .StartBuilding()
                                    .WithIntervalType(IntervalType.Interval10Min)
                                    .WithQuantityType(GetElementType().GetQuantityType())
                                    .WithDefaultUnit()
                                    .Build();
                // The THD slot is not scaled by the interval count, so index 4 reads floats[4].
                List.Add(new PQMeasurementMapContainer64(floatList => floatList[harmonicNumber], pqMeasurement, info.Xpath));
            }
            else
            {
                // Start of this harmonic's block of slots. Reordering the interval checks below
                // changes which slot each interval reads.
                var j = harmonicNumber * _harmonicQuantityMask.GetNumberOfSupportedIntervals();

                if (_harmonicQuantityMask.IsIntervalSupported(IntervalType.Interval1Min))
                {
                    var pqMeasurement = PQMeasurementBuilder
                                        .StartBuilding()
                                        .WithAttributeBasedInterval(IntervalType.Interval1Min, info.Xpath)
                                        .WithQuantityType(GetElementType().GetQuantityType())
                                        .WithDefaultUnitOrPercent(info.Xpath)
                                        .Build();
                    // The lambda captures a copy of j. If it captured j itself, it would read the
                    // value after the later increments.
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

                    // Moves to the next slot only when this interval took one, so unsupported
                    // intervals leave no gaps.
                    j++;
                }

                if (_harmonicQuantityMask.IsIntervalSupported(IntervalType.Interval2Hours))
                {
                    var pqMeasurement = PQMeasurementBuilder
                                        .StartBuilding()
                                        .WithAttributeBasedInterval(IntervalType.Interval2Hours, info.Xpath)
                                        .WithQuantityType(GetElementType().GetQuantityType())
                                        .WithDefaultUnitOrPercent(info.Xpath)
                                        .Build();

                    // This is the last interval, so j is not advanced.
                    var offset = j;
                    List.Add(new PQMeasurementMapContainer64(floatList => floatList[offset], pqMeasurement, info.Xpath));
                }
            }
        }
    }

}
