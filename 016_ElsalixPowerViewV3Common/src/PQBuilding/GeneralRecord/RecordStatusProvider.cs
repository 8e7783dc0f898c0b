using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.PQBuilding.GeneralRecord
{
    /// <summary>
    /// Maps the numeric status strings stored by the meter to enums. Any unlisted code, null
    /// included, falls to the default.
    /// </summary>
    public static class RecordStatusProvider
    {
        public static RecordStopCause GetRecordStopCause(string str)
        {
            switch (str)
            {
                case "0":
                    return RecordStopCause.NotInProgress;
                case "1":
                    return RecordStopCause.StopPressed;
                case "2":
                    return RecordStopCause.MemoryFull;
                case "3":
                    return RecordStopCause.BatteryEmpty;
                // There is no case for "4", so it maps to Unknown.
                case "5":
                    return RecordStopCause.InstDeattached;
                default:
                    return RecordStopCause.Unknown;
            }
        }

        public static RecordStartCause GetRecordStartCause(string str)
        {
            switch (str)
            {
                case "0":
                    return RecordStartCause.START;
                case "1":
                    return RecordStartCause.SCHEDULED_START;
                case "2":
                    return RecordStartCause.RE_START;
                default:
                    return RecordStartCause.None;
            }
        }
    }
}
