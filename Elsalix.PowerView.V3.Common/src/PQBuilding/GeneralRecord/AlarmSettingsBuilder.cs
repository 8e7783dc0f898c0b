/*
 * Turns the alarm settings read from the settings XML into PQAlarmSetting objects. Build reads
 * only the first parameters-alarms entry and maps each of its settings in turn. The numeric
 * quantity and phase IDs become a QuantityInfo through TransitionInfoToPQInfo, and the unit is
 * chosen from the quantity. The threshold, trigger delay and condition are parsed from strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Elsalix.PowerView.PQ;
using Elsalix.PowerView.V3.Common.Alarms.Enums;
using Elsalix.PowerView.V3.Common.Alarms.Helpers;
using Elsalix.PowerView.V3.Common.Xml.Settings;
using ProjectUIF_PARAMSALARMS = Elsalix.PowerView.V3.Common.Xml.Settings.ProjectUIF_PARAMSALARMS;

namespace Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord
{
    public class AlarmSettingsBuilder
    {
        private readonly ProjectUIF_PARAMSALARMS[] _paramsAlarms;

        public AlarmSettingsBuilder(ProjectUIF_PARAMSALARMS[] parametersAlarms)
        {
            _paramsAlarms = parametersAlarms;
        }

        /// <summary>
        /// Throws if the array is empty, since First has no element to return; a missing SETTINGS
        /// array yields an empty list rather than null. int.Parse throws on a non-numeric quantity,
        /// phase or parameter ID, so one bad setting aborts the whole build.
        /// </summary>
        public List<PQAlarmSetting> Build()
        {
            List<PQAlarmSetting> pqAlarmSettings = new List<PQAlarmSetting>();

            var settingsArr = _paramsAlarms.First().SETTINGS;

            if (settingsArr == null)
            {
                return pqAlarmSettings;
            }

            foreach (var internalSetting in settingsArr)
            {
                PQAlarmSetting pqAlarmSetting = new PQAlarmSetting();

                int alarmQuantityValue = int.Parse(internalSetting.TransitionQuantity.ID);
                QuantityType pqInfoRecQuantityType = TransitionInfoToPQInfo.AlarmQuantityEnumToQuantityType((AlarmQuantityEnum)alarmQuantityValue);

                Tuple<int, PhaseType> tuple = TransitionInfoToPQInfo.AlarmPhaseEnumToPhaseInfoRecInfo((AlarmPhaseEnum)int.Parse(internalSetting.TransitionQuantity.PHASE_ID));


                int parameter = int.Parse(internalSetting.TransitionQuantity.PARAMETER);
                pqAlarmSetting.QuantityInfo = new QuantityInfo(pqInfoRecQuantityType, tuple.Item2, tuple.Item1, IntervalType.Snapshot, parameter);

                // Quantity ID 63 takes a percent unit, while every other quantity uses the default
                // alarm unit for its mapped quantity type.
                if (alarmQuantityValue == 63)
                {
                    pqAlarmSetting.UnitInfo = new UnitInfo(Unit.Percent);
                }
                else
                {
                    pqAlarmSetting.UnitInfo = new UnitInfo(PQConversion.GetDefaultAlarmUnit(pqAlarmSetting.QuantityInfo.QuantityType));
                }

                pqAlarmSetting.ThresholdValue = double.Parse(internalSetting.QUANTITY_VALUE, NumberStyles.Float, CultureInfo.InvariantCulture);
                // TRIGGER_DURATION is read as seconds with invariant culture, so "2.5" becomes
                // 2500 ms.
                pqAlarmSetting.TriggerDelayInMs = double.Parse(internalSetting.TRIGGER_DURATION, NumberStyles.Float, CultureInfo.InvariantCulture) * 1000;

                int condtionValue;
                // A failed parse leaves 0, and a value not defined in ConditionEnum leaves
                // Condition at its initial value.
                int.TryParse(internalSetting.CONDITION_ID, out condtionValue);

                if (Enum.IsDefined(typeof(ConditionEnum), condtionValue))
                {
                    pqAlarmSetting.Condition = (ConditionEnum)condtionValue;
                }

                pqAlarmSettings.Add(pqAlarmSetting);
            }

            return pqAlarmSettings;
        }
    }
}
