/*
 * Builds the time axis for a waveform record by giving every sample of every record its own
 * timestamp, using the same record order and per-record sample count as the channel list, so the
 * axis lines up with the channel data index by index. The constructor only stores the record
 * results and the sample-count flag, and all the work happens in Create. Each record restarts at
 * its own timeStart and steps by its own timeStep, so any gap or overlap between records shows up
 * in the axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Xml.WaweformRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.WaveformRecord
{
    public class WaweformTimeAxisBuilder: IPQTimeAxisBuilder
    {
        private readonly ProjectRECORDSRECORD_RESULTS[] _results;
        private readonly bool _shoudUseNumUsedSamplesField;

        public WaweformTimeAxisBuilder(ProjectRECORDSRECORD_RESULTS[] results, bool shoudUseNumUsedSamplesField)
        {
            _results = results;
            _shoudUseNumUsedSamplesField = shoudUseNumUsedSamplesField;
        }

        /// <summary>
        /// Builds one timestamp per sample, records concatenated in order, matching the channel
        /// layout.
        /// </summary>
        public PQTimeAxis Create()
        {
            List<DateTime> timeList = new List<DateTime>();

            foreach (var recordResult in _results)
            {
                int result;
                recordResult.numUsedSamples.TryParseInt(out result);
                // Must match the count chosen by WaweFormChannelList, or axis and channels differ
                // in length.
                int numOfMeasurementsPerRecord = _shoudUseNumUsedSamplesField ? result : 1024;

                var timeStart = recordResult.timeStart.ConvertTimeStructure();
                double timeStep;
                
                recordResult.timeStep.TryParseDouble(out timeStep);
                
                // timeStep is read in seconds; times 1000 gives ms, times 10000 gives ticks, so
                // 0.0001 s becomes 1000 ticks.
                timeStep *= 1000;
                // Casting to long drops any fraction of a tick, and sample i then sits at
                // timeStart plus i steps, so with a 1000-tick step sample 5 lands 0.5 ms after
                // timeStart.
                var stepTicks = (long) (timeStep*10000);

                var temp = Enumerable.Range(0, numOfMeasurementsPerRecord).Select(i => timeStart.AddTicks(i * stepTicks));
                                              
                timeList.AddRange(temp);
            }

            // The snapshot length runs from the first timestamp to the last, so one record of 1024
            // samples at 0.1 ms gives 102.3 ms, and at least one sample is needed because First
            // and Last throw on an empty list.
            var timeAxis = new PQTimeAxis
                               {
                                   QuantityType = QuantityType.DateTime,
                                   Unit = Unit.Seconds,
                                   Representation = Representation.Actual,
                                   SnapshotLengthMs = timeList.Last().Subtract(timeList.First()).TotalMilliseconds,
                                   NumberOfSamples = (int)timeList.Count(),
                                   ActualDateTime =  timeList.ToArray()
                               };
            return timeAxis;
        }
    }
}
