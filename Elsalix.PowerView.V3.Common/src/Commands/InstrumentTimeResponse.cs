/*
 * Immutable clock reading: the instrument's date and time, its time-zone offset and the GpsRtc
 * value, as read by GetTimeCmd or sent by SetTimeCmd.
 */
using System;

namespace Elsalix.PowerView.V3.Common.Commands
{
    /// <summary>
    /// GET_TIME answer
    /// </summary>
    public class InstrumentTimeResponse
    {
        public DateTime DateTime { get; }
        public int GpsRtc { get; }
        public TimeSpan TimeZone { get; }
        public InstrumentTimeResponse(DateTime dateTime, TimeSpan timeZone, int gpsRtc)
        {
            TimeZone = timeZone;
            DateTime = dateTime;
            GpsRtc = gpsRtc;
        }
    }
}
