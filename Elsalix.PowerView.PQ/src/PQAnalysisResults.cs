/*
 * Stores the criterion results of an analysis together with an overall pass flag, which is either
 * given by the caller or derived by requiring every result to pass.
 */
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.PQ
{
    public class PQAnalysisResults : IPQAnalysisResults
    {
        private readonly SmartQUList<PQCriteriaResult> _results;
        private readonly bool _passed;
        public SmartQUList<PQCriteriaResult> Results => _results;
        public bool Passed => _passed;

        public PQAnalysisResults(IEnumerable<PQCriteriaResult> results, bool passed)
        {
            _results = SmartQUList<PQCriteriaResult>.CreateFrom(results);
            _passed = passed;
        }

        /// <summary>
        /// results is enumerated twice, once for the pass check and once to build the list, so pass
        /// a sequence that yields the same items each time.
        /// </summary>
        public PQAnalysisResults(IEnumerable<PQCriteriaResult> results)
            : this(results, IsEn50160Passed(results))
        {
        }

        /// <summary>
        /// All returns true for an empty sequence, so an empty result set counts as passed.
        /// </summary>
        public static bool IsEn50160Passed(IEnumerable<PQCriteriaResult> results)
        {
            return results.All(result => result.Passed);
        }
    }
}
