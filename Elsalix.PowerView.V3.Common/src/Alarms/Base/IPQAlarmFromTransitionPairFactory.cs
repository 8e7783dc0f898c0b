/*
 * Builds one PQAlarm from a TransitionPair; TransitionsToAlarmsConverter calls it once for each
 * pair.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Alarms.Helpers;

namespace Elsalix.PowerView.V3.Common.Alarms.Base
{
    public interface IPQAlarmFromTransitionPairFactory
    {
        PQAlarm Build(TransitionPair transitionPair);
    }
}
