/*
 * Builds one DateTime axis by joining the timestamps of each record result in order. Each record
 * gives nSamples points that start at its timeStart and are spaced by its timeStep in seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Extensions;
using Elsalix.PowerView.V3.Common.Xml.TransientRecord;

namespace Elsalix.PowerView.V3.Common.PQBuilding.TransientRecord
{
    public class TransientTimeAxisBuilder : IPQTimeAxisBuilder
    {
        private readonly ProjectRECORDSRECORD_RESULTS[] _results;

        public TransientTimeAxisBuilder(ProjectRECORDSRECORD_RESULTS[] results)
        {
            _results = results;
        }

        public PQTimeAxis Create()
        {
            List<DateTime> timeAxis = new List<DateTime>();
            foreach (ProjectRECORDSRECORD_RESULTS result in _results)
            {
                // An unparsable or zero sample count falls back to 1024.
                if (!SystemExtensions.TryParseInt(result.numUsedSamples, out int nSamples) || nSamples == 0) nSamples = 1024;
                DateTime time = result.timeStart.ConvertTimeStructure();

                SystemExtensions.TryParseDouble(result.timeStep, out double timeStepInSeconds);
                double stepInMs = timeStepInSeconds * 1000;
                // One millisecond is 10,000 ticks. For example, a timeStep of 0.0001 s gives 0.1
                // ms, or 1000 ticks, so sample 3 falls 3000 ticks after the start. Each sample is
                // computed from i, so truncation errors do not add up.
                double stepTicks = stepInMs * 1e4; 
                timeAxis.AddRange(Enumerable.Range(0, nSamples).Select(i => time.AddTicks((long)(i * stepTicks))));
            }

            return new PQTimeAxis
            {
                QuantityType = QuantityType.DateTime,
                Unit = Unit.None,
                Representation = Representation.EquallySpacedArray,
                SnapshotLengthMs = timeAxis.Last().Subtract(timeAxis.First()).TotalMilliseconds,
                NumberOfSamples = timeAxis.Count,
                ActualDateTime = timeAxis.ToArray()
            };
        }
    }
}
