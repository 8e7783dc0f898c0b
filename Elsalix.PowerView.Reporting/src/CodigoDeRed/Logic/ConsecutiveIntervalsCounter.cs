/*
 * Counts separate runs of deltas whose OriginalIndex values follow one another without gaps and
 * reach a required length. The length comes from the injected calculator applied to the time span
 * fixed at construction. Each run is counted once, however long it grows.
 */
using System;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    internal class ConsecutiveIntervalsCounter : IConsecutiveIntervalsCalculator
    {
        private readonly IIntervalsCalculator _consecutiveIntervals;
        private readonly TimeSpan _timeSpan;

        public ConsecutiveIntervalsCounter(IIntervalsCalculator consecutiveIntervals, TimeSpan timeSpan)
        {
            _consecutiveIntervals = consecutiveIntervals;
            _timeSpan = timeSpan;
        }

        public int GetNumberOfIntervals(DeltaInfo[] deltas, QuantityType quantityType)
        {
            //check if count is higher then number of deltas
            var numOfIntervals = _consecutiveIntervals.GetNumberOfIntervals(_timeSpan, quantityType);
            if (numOfIntervals > deltas.Length)
                return 0;

            int countConsecutiveIntervals = 0;
            // Counts adjacent pairs whose index step is 1, so a run of N deltas has N-1 pairs.
            int deltaConsecutiveCount = 0;
            for (int i = 0; i < deltas.Length - 1; i++)
            {
                if (deltas[i + 1].OriginalIndex - deltas[i].OriginalIndex == 1)
                {
                    deltaConsecutiveCount++;
                }
                else
                {
                    deltaConsecutiveCount = 0;
                }

                // Example with 3 required: indices 4,5,6,7,9 reach 2 pairs at the 5→6 step, which
                // counts one run.
                if (deltaConsecutiveCount == numOfIntervals - 1)
                {
                    deltaConsecutiveCount = 0; // reset counter
                    countConsecutiveIntervals++;

                    // Advances i to the last delta of the current run, so its remaining members (7
                    // in the example above) cannot start or extend another count.
                    for (int k = i; k < deltas.Length - 1; k++)
                    {
                        if (deltas[k + 1].OriginalIndex - deltas[k].OriginalIndex != 1)
                        {
                            break;
                        }

                        i++; //move forward
                    }
                }
            }

            return countConsecutiveIntervals;
        }
    }
}
