/*
 * Immutable grid row for one alarm. The constructor stores each argument unchanged, and the caller
 * supplies the threshold, delay and recorded value already formatted as strings. Implementing
 * ISupportStartEndTime lets XtraGridViewTableRange read the times of a selected alarm row.
 * PhaseList keeps the caller's list reference, so later changes to that list show here.
 */
using System;
using System.Collections.Generic;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Analyzer.Views
{
    class PQAlarmGridAdapter : ISupportStartEndTime
    {
        public string AlarmType { get; }
        public string AlarmQuantityType { get; }

        public DateTime StartTime { get; }

        public DateTime EndTime { get; }

        public TimeSpan Duration { get; }

        public string AlarmThresholdValue { get; }
        public string AlarmTriggerDelay { get; }
        public string AlarmRecordedValue { get; }
        public string Unit { get; }
        public string Phase { get; }
        public List<int> PhaseList { get; }

        public PQAlarmGridAdapter(string alarmType, string alarmQuantityType, DateTime startTime, DateTime endTime, TimeSpan duration, string alarmThresholdValue, string alarmTriggerDelay, string alarmRecordedValue, string unit, string phase, List<int> phaseList)
        {
            AlarmType = alarmType;
            AlarmQuantityType = alarmQuantityType;
            StartTime = startTime;
            EndTime = endTime;
            Duration = duration;
            AlarmThresholdValue = alarmThresholdValue;
            AlarmTriggerDelay = alarmTriggerDelay;
            AlarmRecordedValue = alarmRecordedValue;
            Unit = unit;
            Phase = phase;
            PhaseList = phaseList;
        }
    }
}
