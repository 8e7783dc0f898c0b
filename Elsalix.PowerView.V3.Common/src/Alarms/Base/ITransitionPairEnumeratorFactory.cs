/*
 * Turns a set of transitions into TransitionPair values; TransitionPairEnumeratorFactory returns a
 * TransitionPairEnumerator for this.
 */
using System.Collections.Generic;
using Elsalix.PowerView.V3.Common.Alarms.Helpers;

namespace Elsalix.PowerView.V3.Common.Alarms.Base
{
    public interface ITransitionPairEnumeratorFactory
    {
        IEnumerable<TransitionPair> Create(IEnumerable<Transition> transitions);
    }
}
