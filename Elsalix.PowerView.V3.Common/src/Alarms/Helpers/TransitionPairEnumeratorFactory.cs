/*
 * Returns a new TransitionPairEnumerator over the given transitions; nothing is read or sorted
 * until the result is enumerated.
 */
using Elsalix.PowerView.V3.Common.Alarms.Base;
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    public class TransitionPairEnumeratorFactory : ITransitionPairEnumeratorFactory
    {
        public IEnumerable<TransitionPair> Create(IEnumerable<Transition> transitions)
        {
            return new TransitionPairEnumerator(transitions);
        }
    }
}
