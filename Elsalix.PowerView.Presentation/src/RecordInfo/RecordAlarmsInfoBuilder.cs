/*
 * Builds the "AlarmSettings" info group for one record, with one row per alarm taken from the
 * settings actually used by the recording.
 */
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.Presentation.RecordInfo.Interfaces;

namespace Elsalix.PowerView.Presentation.RecordInfo
{
    internal class RecordAlarmsInfoBuilder : ISpecificPropertiesBuilder
    {
        private const string AlarmSettingsGroupName = "AlarmSettings";

        private readonly PQRecordSetting _pqSett;
        public RecordAlarmsInfoBuilder(PQDataSingleRecord rec)
        {
            _pqSett = rec.PQRecordProperties.ActualSettingsUsed;
        }

        public InfoGroup CreateProperties()
        {
            InfoGroup group = RecordInfo.CreateGroup(AlarmSettingsGroupName);
            foreach (var alarm in _pqSett.AlarmSettings)
            {
                // Every alarm row uses the same name key, "AlarmSettingsQuantity", so the rows
                // differ only in their descriptions. No alarms gives an empty group.
                group.Add(RecordInfo.CreateItem(FormatAlarmSettingsGroupName("Quantity"), GenerateAlarmDescription(alarm)));
            }
            return group;
        }

        private static string GenerateAlarmDescription(PQAlarmSetting alarm)
        {
            // Any condition other than Above is shown as "<".
            string condition = alarm.Condition == ConditionEnum.Above ? ">" : "<";
            // The trigger delay is cast to int and used as milliseconds of a TimeSpan. The
            // duration is always printed with a ">" prefix.
            return $"{Localization.GetSymbolPhase(alarm.QuantityInfo, DisplayFormatting.PlainText)}, {Localization.GetString("Phase")}: {Localization.GetPhase(alarm.QuantityInfo.PhaseType, alarm.QuantityInfo.PhaseNumber)}, {Localization.GetString("Level")}: {condition} {Localization.GetValueWithUnit(alarm.ThresholdValue, alarm.UnitInfo)}, {Localization.GetString("Duration")}: > {Localization.GetDuration(new System.TimeSpan(0, 0, 0, 0, (int)alarm.TriggerDelayInMs))}";
        }

        private static string FormatAlarmSettingsGroupName(string suffix)
        {
            return AlarmSettingsGroupName + suffix;
        }
    }
}
