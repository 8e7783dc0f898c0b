/*
 * Aggregates a record over one interval. It exposes start and end times, a timeline and flags, and
 * computes measurement values with an ICalculator.
 */
using System;
using Elsalix.PowerView.PQ.Calculator;

namespace Elsalix.PowerView.V3.Common.Mean
{
    public interface IRecordIntervalAggregator
    {
        DateTime StartTime { get; }
        DateTime EndTime { get; }
        DateTime[] GetTimeLine();
        int[] GetFlags(int[] flags);
        float[] GetInterval(
            float[] measurement,
            ICalculator calculator);
    }
}
