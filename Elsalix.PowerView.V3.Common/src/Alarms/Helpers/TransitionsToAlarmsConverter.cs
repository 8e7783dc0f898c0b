/*
 * Turns transitions into PQAlarm objects. TransitionGroupEnumeratorFactory splits them into
 * groups, each group is paired on its own by a TransitionPairEnumerator, and each pair becomes one
 * alarm through TransitionPairToPqAlarmBuilder. Pairing and alarm building run only when the
 * result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Alarms.Base;

namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    public class TransitionsToAlarmsConverter
    {
        private readonly IPQAlarmFromTransitionPairFactory _transitionPairToPqAlarmBuilder;
        private readonly ITransitionPairEnumeratorFactory _transitionPairEnumeratorFactory;

        private readonly TransitionGroupEnumeratorFactory _transitionGroupEnumeratorFactory;

        public TransitionsToAlarmsConverter()
        {
            _transitionGroupEnumeratorFactory = new TransitionGroupEnumeratorFactory();
            _transitionPairEnumeratorFactory = new TransitionPairEnumeratorFactory();
            _transitionPairToPqAlarmBuilder = new TransitionPairToPqAlarmBuilder();
        }

        public IEnumerable<PQAlarm> Convert(IEnumerable<Transition> transitions)
        {
            // A null input yields an empty sequence instead of throwing.
            if (transitions == null)
                return Enumerable.Empty<PQAlarm>();

            return _transitionGroupEnumeratorFactory
                .Create(transitions)
                .SelectMany(sameKeyTransitions =>
                    _transitionPairEnumeratorFactory
                        .Create(sameKeyTransitions)
                        .Select(_transitionPairToPqAlarmBuilder.Build));
        }
    }
}
