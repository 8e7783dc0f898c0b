/*
 * Counts qualifying runs of in-limit samples for one criterion identifier. Each index of the first
 * matching result starts as a NaN placeholder, and indices listed as out of limits in any matching
 * result are removed. The remaining placeholders go to the consecutive-run counter.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    internal class InLimitDeltasCounter
    {
        private readonly ConsecutiveIntervalsCounter _counter;

        public InLimitDeltasCounter(ConsecutiveIntervalsCounter counter)
        {
            _counter = counter;
        }

        public int GetInLimitDeltasCount(IEnumerable<PQCriteriaResult> resultsResults, string identifier)
        {
            var res = resultsResults.Where(x => x.PQCriteria.Identifier == identifier);
            var inLimits = new Dictionary<int, DeltaInfo>();

            // If no result has the identifier, First throws InvalidOperationException.
            for (int i = 0; i < res.First().AllDeltas.Length; i++)
            {
                inLimits.Add(i, new DeltaInfo(i, float.NaN, float.NaN, double.NaN));
            }

            foreach (var criteresult in res)
            {
                foreach (var delta in criteresult.AllOutOfLimitDeltas)
                {
                    // Remove ignores indices that are already gone, so overlaps between results
                    // are harmless.
                    inLimits.Remove(delta.OriginalIndex);
                }
            }

            return _counter.GetNumberOfIntervals(inLimits.Values.ToArray(), res.FirstOrDefault().QuantityInfo.QuantityType);
        }
    }
}
