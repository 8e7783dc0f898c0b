/*
 * Maps the device's numeric cause codes, given as strings, to record start and stop cause enums.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord
{
    public static class RecordStatusProvider
    {
        /// <summary>
        /// Code "4" has no case, so it and any unlisted or null string return Undefined; e.g. "5"
        /// gives InstDeattached and "4" gives Undefined.
        /// </summary>
        public static RecordStopCause GetRecordStopCause(string str)
        {
            switch (str)
            {
                case "0":
                    return RecordStopCause.NotInProgress;
                case "1":
                    return RecordStopCause.ManualStop;
                case "2":
                    return RecordStopCause.MemoryFull;
                case "3":
                    return RecordStopCause.BatteryLow;
                case "5":
                    return RecordStopCause.InstDeattached;
                default:
                    return RecordStopCause.Undefined;
            }
        }

        /// <summary>
        /// Anything other than "0", "1" or "2", including null, returns Unknown.
        /// </summary>
        public static RecordStartCause GetRecordStartCause(string str)
        {
            switch (str)
            {
                case "0":
                    return RecordStartCause.Pressed;
                case "1":
                    return RecordStartCause.Time;
                case "2":
                    return RecordStartCause.Auto;
                default:
                    return RecordStartCause.Unknown;
            }
        }
    }
}
