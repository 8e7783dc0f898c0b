/*
 * Builds the timestamp axis for older-format waveform records. Each record contributes a run of
 * evenly spaced times starting at its timeStart. The runs are concatenated in record order, and
 * the snapshot length is the span from the first to the last timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.WaweformRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.WaveformRecord
{
    public class WaveformTimeAxisBuilder : IPQTimeAxisBuilder
    {
        private readonly ProjectRECORDSRECORD_RESULTS[] _results;
        private readonly bool _shoudUseNumUsedSamplesField;

        public WaveformTimeAxisBuilder(ProjectRECORDSRECORD_RESULTS[] results, bool shoudUseNumUsedSamplesField)
        {
            _results = results;
            _shoudUseNumUsedSamplesField = shoudUseNumUsedSamplesField;
        }

        public PQTimeAxis Create()
        {
            var dates = new List<DateTime>();

            foreach (var result in _results)
            {
                result.numUsedSamples.TryParseInt(out var numUsedSamples);
                // The sample count must match the one used for the channel samples, or the axis
                // and channel lengths differ.
                var numOfSamples = _shoudUseNumUsedSamplesField ? numUsedSamples : 1024; //depending on the version of FW 1024 items are expected per SCOPE_U element

                DateTime time = result.timeStart.ConvertTimeStructure();

                result.timeStep.TryParseDouble(out var step); //in seconds
                double stepMili = step * 1000;
                // The step is converted to whole ticks once, before multiplying. For example, a
                // step of 0.0002 s becomes 0.2 ms, which is 2000 ticks, so sample i lies i * 2000
                // ticks after the start.
                var stepTicks = (long) (stepMili * TimeSpan.TicksPerMillisecond);

                var datesForOneInterval = Enumerable.Range(0, numOfSamples).
                    Select(i => time.AddTicks(i * stepTicks));
                dates.AddRange(datesForOneInterval);
            }

            return new PQTimeAxis
            {
                QuantityType = QuantityType.DateTime,
                Unit = Unit.Seconds,
                Representation = Representation.ActualValues,
                SnapshotLengthMs = dates.Last().Subtract(dates.First()).TotalMilliseconds,
                NumberOfSamples = dates.Count,
                ActualDateTime = dates.ToArray()
            };
        }
    }
}
