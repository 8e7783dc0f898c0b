/*
 * Builds the map containers for one current interharmonic entry, each pairing one float from a
 * flat array with a measurement for a single interval. Init takes the entry's index and xpath and
 * finds the start of its block of slots from the mask's count of supported intervals. It then
 * walks the intervals in a fixed order, adding a container and moving to the next slot for each
 * interval the mask supports. Besides the mask given to the constructor, the only state is the
 * inherited List, which Init replaces on each call.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using Elsalix.PowerView.V3.Common.PQBuilding;
using Elsalix.PowerView.V3.Common.PQBuilding.XChannel.MeasurementMapConfig;
using Elsalix.PowerView.V3.Common.Xml;
using Elsalix.PowerView.PQ;
namespace Elsalix.PowerView.V3.Common.PQBuilding.XChannel
{
   
    /// <summary>
    /// Maps each current interharmonic to one measurement for each supported interval. There is no
    /// THD special case here.
    /// </summary>
    internal class B64CurrentIHarmDetailedMapConfigs : B64CurrentIHarmMapConfigs
    {
        #region private variable 

        /// <summary>
        /// Decides which intervals get a measurement and how many slots each index owns.
        /// </summary>
        private readonly IHarmonicQuantityMask _harmonicQuantityMask;

        #endregion



        public B64CurrentIHarmDetailedMapConfigs(IHarmonicQuantityMask harmonicQuantityMask)
        {
            _harmonicQuantityMask = harmonicQuantityMask;
        }


        /// <summary>
        /// If the mask supports none of the three intervals, the list stays empty.
        /// </summary>
        protected override void Init(BaseMapConfigs.Info info)
        {
            var harmonicNumber = info.Index;
            // Replaces the list instead of appending, so calling Init again drops the containers
            // from earlier calls.
            List = new List<IMeasurementMapContainer>();

            // Block start is index times the number of supported intervals. For example, index 2
            // with 2 intervals starts at slot 4.
            var j = harmonicNumber * _harmonicQuantityMask.GetNumberOfSupportedIntervals();

            // The order 1 min, 10 min, 2 h sets the slot layout and must match the data.
            if (_harmonicQuantityMask.IsIntervalSupported(IntervalType.Interval1Min))
            {
                var pqMeasurement = PQMeasurementBuilder
                                    .StartBuilding()
                                    .WithAttributeBasedInterval(IntervalType.Interval1Min, info.Xpath)
                                    .WithQuantityType(GetElementType().GetQuantityType())
                                    .WithDefaultUnitOrPercent(info.Xpath)
                                    .Build();
                // A local copy keeps each lambda bound to its own slot.
                var offset = j;
                // The lambda runs only when the container later reads a float array, so an index
                // past the array's end throws at that read, not here.
                List.Add(new PQMeasurementMapContainer64(floatList => floatList[offset], pqMeasurement, info.Xpath));

                // j moves on only when an interval was used, so an unsupported interval takes no
                // slot. For example, with only 1 min and 2 h supported, index 2 uses slots 4 and
                // 5.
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

                j++;
            }

            // The 2 h block comes last, so j is not advanced after it.
            if (_harmonicQuantityMask.IsIntervalSupported(IntervalType.Interval2Hours))
            {
                var pqMeasurement = PQMeasurementBuilder
                                    .StartBuilding()
                                    .WithAttributeBasedInterval(IntervalType.Interval2Hours, info.Xpath)
                                    .WithQuantityType(GetElementType().GetQuantityType())
                                    .WithDefaultUnitOrPercent(info.Xpath)
                                    .Build();
                var offset = j;
                List.Add(new PQMeasurementMapContainer64(floatList => floatList[offset], pqMeasurement, info.Xpath));
            }
        }
    }

}
