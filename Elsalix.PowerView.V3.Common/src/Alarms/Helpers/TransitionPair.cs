/*
 * Read-only pairing of the transition that opened an alarm with the one that closed it; neither
 * constructor argument is checked for null.
 */
namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    public class TransitionPair
    {
        public Transition AlarmDetected { get; }

        public Transition AlarmFinished { get; }

        public TransitionPair(Transition alarmDetected, Transition alarmFinished)
        {
            AlarmDetected = alarmDetected;
            AlarmFinished = alarmFinished;
        }
    }
}
