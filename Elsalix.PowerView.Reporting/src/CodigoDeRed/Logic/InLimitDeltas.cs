/*
 * Returns the deltas of a criteria result that stay within their limits.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Reporting.CodigoDeRed.Logic
{
    internal class InLimitDeltas : IInLimitDeltas
    {
        public IEnumerable<DeltaInfo> GetInLimitDeltas(PQCriteriaResult results)
        {
            var deltas = new Dictionary<int, DeltaInfo>();

            // Each delta is keyed by its position in AllDeltas, so an out-of-limit delta can be
            // matched by its OriginalIndex.
            for (var i = 0; i < results.AllDeltas.Length; i++)
            {
                deltas.Add(i, results.AllDeltas[i]);
            }

            foreach (var limitViolation in results.AllOutOfLimitDeltas)
            {
                // Remove returns false and does not throw when the key is absent, so a repeated
                // index or one outside AllDeltas is ignored.
                deltas.Remove(limitViolation.OriginalIndex);
            }

            return deltas.Values.ToArray();
        }
    }
}
