/*
 * Builds a PQEvent from a paired start and end transition. Timestamps and global-interrupt flags
 * come from whichever transitions are present, while phase, event type and recorded value come
 * from the pair. Every event is recorded as a voltage quantity, with its default unit and a phase
 * type derived from the wiring.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Events
{
    public class EventFactory
    {
        private readonly ToPqEventTypeConverter _toPqEventTypeConverter;
        private readonly IsToGlobalInterruptEvent _isToGlobalInterruptEvent;
        private readonly IsFromGlobalInterruptEvent _isFromGlobalInterruptEvent;

        public EventFactory()
        {
            _isFromGlobalInterruptEvent = new IsFromGlobalInterruptEvent();
            _isToGlobalInterruptEvent = new IsToGlobalInterruptEvent();
            _toPqEventTypeConverter = new ToPqEventTypeConverter();
        }

        public PQEvent Create(TransitionPair pair, PhaseWiring phaseWiring)
        {
            PQEvent pq = new PQEvent();
            // Either side of a pair may be null, e.g. an end with no matching start; the missing
            // side's time and interrupt flag keep PQEvent's defaults.
            if (pair.Start != null)
            {
                pq.StartTime = pair.Start.GetTimeStamp();
                pq.IsGlobalIntrerruptStart = _isToGlobalInterruptEvent.IsSatisfiedBy(pair.Start);
            }

            if (pair.End != null)
            {
                pq.EndTime = pair.End.GetTimeStamp();
                pq.IsGlobalIntrerruptEnd = _isFromGlobalInterruptEvent.IsSatisfiedBy(pair.End);
            }

            // The phase number is narrowed to a byte with an unchecked cast.
            pq.PhaseNo = (byte)pair.GetPhaseNumber();
            pq.Unit = PQConversion.GetDefaultUnit(QuantityType.Voltage);
            pq.QuantityType = QuantityType.Voltage;
            pq.PhaseType = VoltagePhaseTypeLogic.GetPhaseTypeForVoltage(phaseWiring);
            pq.Type = _toPqEventTypeConverter.Convert(pair.GetEventTypeId());
            pq.RecordedValue = pair.GetValue();
            return pq;
        }
    }
}
