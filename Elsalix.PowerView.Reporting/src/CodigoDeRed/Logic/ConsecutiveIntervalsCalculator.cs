/*
 * Converts a time span into a number of intervals, with a 10-second step for voltage harmonics and
 * the configured duration in seconds otherwise.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    internal class ConsecutiveIntervalsCalculator : IIntervalsCalculator
    {
        private readonly double _durationS;

        public ConsecutiveIntervalsCalculator(double durationS)
        {
            _durationS = durationS;
        }

        public int GetNumberOfIntervals(TimeSpan timeSpan, QuantityType qType)
        {
            // The quotient is truncated and one is added, so 600 s at a 10 s step gives 61.
            return qType == QuantityType.VoltageHarmonic
                ? (int) (timeSpan.TotalSeconds / 10) + 1
                : (int) (timeSpan.TotalSeconds / _durationS) + 1;
        }
    }
}
