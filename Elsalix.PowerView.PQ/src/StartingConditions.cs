using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Elsalix.PowerView.PQ
{
    [GeneratedCode("xsd", "2.0.50727.42"), Serializable, DesignerCategory("code"), XmlType(Namespace = "http://tempuri.org/PQData.xsd")]
    public class StartingConditions : IUniqueDeepCopy
    {
        public DateTime TimeStamp { get; set; }


        //You can omit explicitly implementing GetHashCode(), 
        //so it defaults to ReferenceEquals() and reference equality.
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public int GetHashCode(StartingConditions obj)
        {
            unchecked
            {
                var hashCode = obj.ChargerStatus != null ? obj.ChargerStatus.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (obj.ChargerVoltage != null ? obj.ChargerVoltage.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (obj.BatteryVoltage != null ? obj.BatteryVoltage.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ obj.TimeStamp.GetHashCode();
                hashCode = (hashCode * 397) ^ (obj.BatteryTemperature != null ? obj.BatteryTemperature.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (obj.SDCardInfo != null ? obj.SDCardInfo.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (obj.GPSStatus != null ? obj.GPSStatus.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (obj.FrequencySynchStatus != null ? obj.FrequencySynchStatus.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (obj.ClockSynchSource != null ? obj.ClockSynchSource.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (obj.EventsCaptureEnabled != null ? obj.EventsCaptureEnabled.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (obj.AlarmsCaptureEnabled != null ? obj.AlarmsCaptureEnabled.GetHashCode() : 0);
                return hashCode;
            }
        }
        public string ChargerStatus { get; set; } = string.Empty;

        public string ChargerVoltage { get; set; } = string.Empty;

        public string BatteryVoltage { get; set; } = string.Empty;

        public string BatteryTemperature { get; set; } = string.Empty;

        public string SDCardInfo { get; set; } = string.Empty;

        public string GPSStatus { get; set; } = string.Empty;

        public string FrequencySynchStatus { get; set; } = string.Empty;

        public string ClockSynchSource { get; set; } = string.Empty;

        public string EventsCaptureEnabled { get; set; } = string.Empty;

        public string AlarmsCaptureEnabled { get; set; } = string.Empty;

        public override bool Equals(object other)
        {
            var conditions = other as StartingConditions;
            if (null == conditions)
            {
                return false;
            }

            return ChargerVoltage.Equals(conditions.ChargerVoltage) &&
                   BatteryVoltage.Equals(conditions.BatteryVoltage) &&
                   TimeStamp.Equals(conditions.TimeStamp) &&
                   BatteryTemperature.Equals(conditions.BatteryTemperature) &&
                   SDCardInfo.Equals(conditions.SDCardInfo) &&
                   GPSStatus.Equals(conditions.GPSStatus) &&
                   FrequencySynchStatus.Equals(conditions.FrequencySynchStatus) &&
                   ClockSynchSource.Equals(conditions.ClockSynchSource) &&
                   EventsCaptureEnabled.Equals(conditions.EventsCaptureEnabled) &&
                   AlarmsCaptureEnabled.Equals(conditions.AlarmsCaptureEnabled) &&
                   ChargerStatus.Equals(conditions.ChargerStatus);
        }

        public StartingConditions GetUniqueDeepCopy()
        {
            return new StartingConditions
            {
                ChargerVoltage = ChargerVoltage,
                BatteryVoltage = BatteryVoltage,
                BatteryTemperature = BatteryTemperature,
                TimeStamp = TimeStamp,
                SDCardInfo = SDCardInfo,
                GPSStatus = GPSStatus,
                FrequencySynchStatus = FrequencySynchStatus,
                ClockSynchSource = ClockSynchSource,
                EventsCaptureEnabled = EventsCaptureEnabled,
                AlarmsCaptureEnabled = AlarmsCaptureEnabled,
                ChargerStatus = ChargerStatus
            };
        }

        public bool IsDeepCopyOf(StartingConditions obj)
        {
            if (null != obj && obj.GetType() == GetType())
            {
                var conditions = obj as StartingConditions;
                if (null != conditions)
                {
                    if (ChargerVoltage != conditions.ChargerVoltage)
                    {
                        return false;
                    }
                    if (BatteryVoltage != conditions.BatteryVoltage)
                    {
                        return false;
                    }
                    if (TimeStamp != conditions.TimeStamp)
                    {
                        return false;
                    }
                    if (SDCardInfo != conditions.SDCardInfo)
                    {
                        return false;
                    }
                    if (GPSStatus != conditions.GPSStatus)
                    {
                        return false;
                    }

                    if (FrequencySynchStatus != conditions.FrequencySynchStatus)
                    {
                        return false;
                    }
                    if (ClockSynchSource != conditions.ClockSynchSource)
                    {
                        return false;
                    }
                    if (EventsCaptureEnabled != conditions.EventsCaptureEnabled)
                    {
                        return false;
                    }
                    if (AlarmsCaptureEnabled != conditions.AlarmsCaptureEnabled)
                    {
                        return false;
                    }
                    if (ChargerStatus != conditions.ChargerStatus)
                    {
                        return false;
                    }
                    return true;

                }
            }
            return false;
        }

        object IUniqueDeepCopy.GetUniqueDeepCopy()
        {
            return GetUniqueDeepCopy();
        }

        bool IUniqueDeepCopy.IsDeepCopyOf(object other)
        {
            return IsDeepCopyOf(other as StartingConditions);
        }
    }
}
