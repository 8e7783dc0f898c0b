/*
 * Builds a voltage signalling event from a transition pair and the phase wiring. Start and end
 * times are copied only from the ends of the pair that are present. The phase number, value and
 * phase type come from the pair and the wiring.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Events
{
    public class SignallingEventFactory
    {
        public SignallingEventFactory()
        {
        }

        public PQSignallingEvent Create(TransitionPair pair, PhaseWiring phaseWiring)
        {
            var signallingEvent = new PQSignallingEvent();
            // Either end may be null, and the matching time is then left at the event's default.
            if (pair.Start != null)
            {
                signallingEvent.StartTime = pair.Start.GetTimeStamp();
            }
            if (pair.End != null)
            {
                signallingEvent.EndTime = pair.End.GetTimeStamp();
            }
            // Narrowed to a byte, so the pair's phase number must fit in 0-255.
            signallingEvent.PhaseNo = (byte) pair.GetPhaseNumber();
            signallingEvent.Unit = PQConversion.GetDefaultUnit(QuantityType.Voltage);
            signallingEvent.PhaseType = VoltagePhaseTypeLogic.GetPhaseTypeForVoltage(phaseWiring);
            signallingEvent.RecordedValue = pair.GetValue();

            return signallingEvent;
        }
    }
}
