/*
 * Turns a TransitionPair into a PQAlarm. The detection transition supplies the start time,
 * threshold, trigger delay and quantity type, while the finishing transition supplies the end
 * time, recorded extreme value and phase.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Alarms.Base;
using System;

namespace Elsalix.PowerView.V3.Common.Alarms.Helpers
{
    public class TransitionPairToPqAlarmBuilder : IPQAlarmFromTransitionPairFactory
    {
        public PQAlarm Build(TransitionPair transitioPair)
        {
            PQAlarm pqAlarm = new PQAlarm()
            {
                StartTime = transitioPair.AlarmDetected.GetTimeStamp(),
                EndTime = transitioPair.AlarmFinished.GetTimeStamp(),
                ThresholdValue = transitioPair.AlarmDetected.GetSettingQuantityValue(),
                RecordedExtremeValue = transitioPair.AlarmFinished.GetQuantityValue(),
                TriggerDelayInMs = transitioPair.AlarmDetected.GetTriggerDurationInMs()
            };
            Tuple<int, PhaseType> phaseTuple = transitioPair.AlarmFinished.GetPhaseTuple();
            QuantityType quantityType = transitioPair.AlarmDetected.GetQuantityType();
            // The phase tuple's second item is the phase type, and its first item is the integer
            // passed as QuantityInfo's third argument.
            pqAlarm.QuantityInfo = new QuantityInfo(quantityType, phaseTuple.Item2, phaseTuple.Item1);
            // UnitInfo is built from the QuantityInfo just assigned, so these two lines must stay
            // in this order.
            pqAlarm.UnitInfo = new UnitInfo(pqAlarm.QuantityInfo.QuantityType);

            return pqAlarm;
        }
    }
}
