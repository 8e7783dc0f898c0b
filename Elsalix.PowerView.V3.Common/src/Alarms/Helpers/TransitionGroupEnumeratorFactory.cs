/*
 * Hands a sequence of transitions to TransitionGroupEnumerator and returns it as groupings, each
 * keyed by a Transition.
 */
using System.Collections.Generic;
using System.Linq;

namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    public class TransitionGroupEnumeratorFactory
    {
        public IEnumerable<IGrouping<Transition, Transition>> Create(IEnumerable<Transition> transitions)
        {
            return new TransitionGroupEnumerator(transitions);
        }

    }
}
