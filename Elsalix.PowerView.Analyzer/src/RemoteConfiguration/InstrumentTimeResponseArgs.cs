/*
 * Event data with an instrument's reported date and time, its time-zone offset and an integer
 * GpsRtc value, all set once in the constructor.
 */
using System;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class InstrumentTimeResponseArgs
        : EventArgs
    {
        public int GpsRtc { get; }
        public DateTime DateTime { get; }
        public TimeSpan TimeZone { get; }

        public InstrumentTimeResponseArgs(DateTime dateTime, TimeSpan timeZone, int gpsRtc)
        {
            TimeZone = timeZone;
            GpsRtc = gpsRtc;
            DateTime = dateTime;
        }
    }
}
