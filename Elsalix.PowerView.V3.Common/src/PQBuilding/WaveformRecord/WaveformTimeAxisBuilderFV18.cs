/*
 * Builds the timestamp axis for FV18 waveform records, always using each record's numUsedSamples.
 * The per-record runs are concatenated in record order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.WaveformRecordFV18;

namespace Elsalix.PowerView.V3.Common.PQBuilding.WaveformRecord
{
    public class WaveformTimeAxisBuilderFV18 : IPQTimeAxisBuilder
    {
        private readonly ProjectRECORDSRECORD_RESULTS[] _results;

        public WaveformTimeAxisBuilderFV18(ProjectRECORDSRECORD_RESULTS[] results)
        {
            _results = results;
        }

        public PQTimeAxis Create()
        {
            var dates = new List<DateTime>();

            foreach (var result in _results)
            {
                result.numUsedSamples.TryParseInt(out var numOfSamples);
              
                DateTime time = result.timeStart.ConvertTimeStructure();

                result.timeStep.TryParseDouble(out var step); //in seconds
                double stepMili = step * 1000;
                // Ticks stay fractional and are truncated only after multiplying by the sample
                // index. For example, a step worth 1562.5 ticks places sample 2 at 3125 ticks,
                // where truncating first would give 3124.
                var stepTicks = stepMili * TimeSpan.TicksPerMillisecond;

                var datesForOneInterval = Enumerable.Range(0, numOfSamples).
                                                    Select(i => time.AddTicks((long)(i * stepTicks)));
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
