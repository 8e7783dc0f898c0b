/*
 * Collects the starting-conditions section of the log into one StartingConditions object. Each '*'
 * body line passed to Create is split into a key and a value, and the value is stored in the
 * matching field. SelProcessor calls Create for every body line and then reads Object, which stays
 * the same instance throughout.
 */
using Elsalix.PowerView.PQ;
using System;

namespace Elsalix.PowerView.V3.Common.PQBuilding.Xml2PQData.Processor.SelParser
{
    class StartingConditionsCreator : ICreateSelObject<StartingConditions>
    {
        private readonly StartingConditions _startingConditions;

        public StartingConditionsCreator()
        {
            _startingConditions = new StartingConditions();
        }

        public StartingConditions Create(string str)
        {
            // A line that does not start with '*', once leading spaces and tabs are trimmed,
            // leaves the object unchanged.
            string trimmedString = str.TrimStart(' ', '\t').TrimEnd('\r');

            if (trimmedString.StartsWith("*"))
            {
                // Splitting at the first colon only keeps colons inside the value, such as the
                // time part of a timestamp. A '*' line without a colon throws
                // IndexOutOfRangeException on strPair[1].
                var strPair = trimmedString.TrimStart('*').Split(new char[] { ':' }, 2);
                string value = strPair[1].Trim();
                // Keys must match exactly, including case, after trimming. Unknown keys are
                // ignored, and a repeated key overwrites the earlier value.
                switch (strPair[0].Trim())
                {
                    case "Charger voltage":
                        _startingConditions.ChargerVoltage = value;
                        break;
                    case "Battery voltage":
                        _startingConditions.BatteryVoltage = value;
                        break;
                    case "Timestamp":
                        // Only the timestamp is converted, and an unparseable one becomes
                        // DateTime.MaxValue. Every other field keeps the trimmed text as it
                        // stands.
                        _startingConditions.TimeStamp = new DateTimeParser(value).Parse();
                        break;
                    case "Battery temperature":
                        _startingConditions.BatteryTemperature = value;
                        break;
                    case "SD card available/total memory":
                        _startingConditions.SDCardInfo = value;
                        break;
                    case "GPS status":
                        _startingConditions.GPSStatus = value;
                        break;
                    case "Frequency synchronization status":
                        _startingConditions.FrequencySynchStatus = value;
                        break;
                    case "Clock synchronization source":
                        _startingConditions.ClockSynchSource = value;
                        break;
                    case "Events capture enabled":
                        _startingConditions.EventsCaptureEnabled = value;
                        break;
                    case "Alarms capture enabled":
                        _startingConditions.AlarmsCaptureEnabled = value;
                        break;
                    case "Charger status":
                        _startingConditions.ChargerStatus = value;
                        break;
                }
            }

            return _startingConditions;
        }

        public StartingConditions Object { get { return this._startingConditions; } }
    }
}
