/*
 * Pairs the transitions of one group. The input is ordered with TransitionCompareByTimeAndState,
 * the latest state-2 transition is held until a state-3 one arrives, and the two are then yielded
 * as a TransitionPair. Pairing state lives in two instance fields, which are cleared at the start
 * of each enumeration and after each yielded pair. Enumeration is lazy and re-sorts the input
 * every time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elsalix.PowerView.V3.Common.Alarms.Enums;
using Elsalix.PowerView.V3.Common.Extensions;

namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    public class TransitionPairEnumerator : IEnumerable<TransitionPair>
    {
        private readonly IEnumerable<Transition> _transitions;

        private Transition _alarmDetectedTransition;

        private Transition _alarmFinishedTransition;

        private readonly IComparer<Transition> _transitionCompareByTimeAndState;

        public TransitionPairEnumerator(IEnumerable<Transition> transitions)
        {
            _transitions = transitions;
            _transitionCompareByTimeAndState = new TransitionCompareByTimeAndState();
        }

        public IEnumerator<TransitionPair> GetEnumerator()
        {
            _alarmDetectedTransition = null;
            _alarmFinishedTransition = null;

            // With sorted states 2, 2, 3, 3, the second 2 replaces the first and the first 3
            // closes one pair. The last 3 finds nothing open and is skipped, and a 2 that is never
            // closed yields nothing.
            foreach (var transition in _transitions.OrderBy(y => y, _transitionCompareByTimeAndState))
            {
                transition.STATE_ID.TryParseInt(out int transitionStateId);

                if (transitionStateId == (int)AlarmStateIdEnum.ALARM_DIP)
                {
                    _alarmDetectedTransition = transition;
                }

                if (transitionStateId == (int)AlarmStateIdEnum.ALARM_SWELL &&
                    _alarmDetectedTransition != null)
                {
                    _alarmFinishedTransition = transition;
                }

                if (_alarmDetectedTransition == null || _alarmFinishedTransition == null) continue;

                yield return new TransitionPair(_alarmDetectedTransition, _alarmFinishedTransition);
                _alarmDetectedTransition = null;
                _alarmFinishedTransition = null;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
