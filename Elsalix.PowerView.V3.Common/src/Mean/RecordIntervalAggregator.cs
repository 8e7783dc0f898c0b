/*
 * Reduces a record's samples to one value per batch, using the grouped batch index provider. The
 * timeline comes from the batch keys. Flags are OR-combined per batch, and measurement values are
 * reduced by a calculator. Each method asks the provider for its batches again. The results line
 * up batch for batch only while the provider returns the same batches in the same order.
 */
using System;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.PQ.Calculator;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public class RecordIntervalAggregator : IRecordIntervalAggregator
    {
        private readonly IGroupedBatchIndexProvider _batchIndexProvider;
        private readonly TimeSpan _reportInterval;
        public DateTime StartTime { get; private set; }
        public DateTime EndTime { get; private set; }

        public RecordIntervalAggregator(IGroupedBatchIndexProvider batchIndexProvider, TimeSpan reportInterval)
        {
            _batchIndexProvider = batchIndexProvider;
            _reportInterval = reportInterval;
        }

        /// <summary>
        /// Returns new timeline constructed from raw grouping intervals
        /// </summary>
        /// <returns>DateTime[] of new time axis</returns>
        public DateTime[] GetTimeLine()
        {
            // Batch keys become the new timestamps. They mark the end of each interval, but the
            // start of a day or week bucket (GroupingFunction). A key of 10:15 with a 15-minute
            // interval gives StartTime 10:00. On an empty result, StartTime and EndTime are left
            // unchanged.
            var batches = _batchIndexProvider.GetAllBatchIndexes()
                .Select(t => t.Key).ToArray();

            if (batches.Any())
            {
                // TotalDays ≥ 1 covers the 1, 2 and 7-day groupings; a 12-hour interval still
                // counts as end-labelled.
                var startLabelled = _reportInterval.TotalDays >= 1;
                StartTime = startLabelled ? batches.First() : batches.First() - _reportInterval;
                EndTime = startLabelled ? batches.Last() + _reportInterval : batches.Last();
            }
            return batches;
        }

        public int[] GetFlags(int[] flags)
        {
            // Empty flags give an empty result, not one zero per batch; otherwise flags needs an
            // entry at every sample index the batches refer to.
            if (flags.Length == 0)
            {
                return Array.Empty<int>();
            }
            var batches = _batchIndexProvider.GetAllBatchIndexes();
            var newFlags = new int[batches.Length];
            for (int i = 0; i < batches.Length; i++)
            {
                // Every sample flag in the batch is ORed together: flags 0b001 and 0b100 give
                // 0b101. An empty batch gives 0.
                var elementFlags = batches[i]
                    .Aggregate(0, (current, j) => current | flags[j.Index]);
                newFlags[i] = elementFlags;
            }

            return newFlags;
        }

        public float[] GetInterval(
            float[] measurement, ICalculator calculator)
        {
            // A null measurement gives an empty array, not one value per batch.
            if (measurement == null)
            {
                return Array.Empty<float>();
            }
            
            var batches = _batchIndexProvider.GetAllBatchIndexes();
            var newMeasurement = new float[batches.Length];
            var batchCount = 0;
            foreach (var batch in batches)
            {
                // Values are copied in the batch's own index order. An empty batch passes an empty
                // segment to the calculator, and the calculator's behaviour then decides the
                // outcome.
                var measurementSegment = new float[batch.Count()];
                var batchSegmentCount = 0;
                foreach (var i in batch)
                {
                    var valueToAdd = measurement[i.Index];
                    measurementSegment[batchSegmentCount] = valueToAdd;
                    batchSegmentCount++;
                }
                
                // The calculator's double result is narrowed to float.
                var avgedSegment = (float)calculator.Calculate(measurementSegment);
                newMeasurement[batchCount] = avgedSegment;
                batchCount++;
            }
            
            return newMeasurement;
        }
    }
}
