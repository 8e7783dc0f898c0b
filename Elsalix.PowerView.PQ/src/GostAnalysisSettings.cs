using System;

namespace Elsalix.PowerView.PQ
{
    public class GostAnalysisSettings : AnalysisSettings
    {
        /// <summary>
        /// It determines the time interval in which the measured data is taken into the account for calculating maximal fluctuations of frequency.
        /// Reference: Voltage Characteristic 2@X3.1.3.3
        /// </summary>
        public DailyTimespan MaxCapacityRange { get; set; }

        /// <summary>
        /// It determines the time interval in which the measured data is taken into the account for calculating minimal fluctuations of frequency.
        /// Reference: Voltage Characteristic 2@X3.1.3.3
        /// </summary>
        public DailyTimespan MinCapacityRange { get; set; }

        public GostAnalysisSettings()
        {
            // Start is 8*3600+1 = 28801 and Stop is 20*3600+59*60+59 = 75599, both inclusive
            // seconds of the day.
            MaxCapacityRange = new DailyTimespan(new TimeSpan(8, 0, 1), new TimeSpan(20, 59, 59));
            // The complement runs from 75600 to 28800, so it wraps past midnight and Start is
            // greater than Stop.
            MinCapacityRange = MaxCapacityRange.GetRemainingTimespan();
        }
    }

    /// <summary>
    /// A structure that represents the timespan within a day in seconds.
    /// </summary>
    public class DailyTimespan
    {
        public DailyTimespan()
        {
        }

        public DailyTimespan(int start, int stop)
        {
            Start = start;
            Stop = stop;
        }

        public DailyTimespan(TimeSpan start, TimeSpan end)
        {
            // Fractional seconds are truncated by the int cast.
            Start = (int)start.TotalSeconds;
            Stop = (int) end.TotalSeconds;
        }

        /// <summary>
        /// The number of seconds from the begging of the day.
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// The number of seconds from the begging of the day.
        /// </summary>
        public int Stop { get; set; }

        /// <summary>
        /// Returns the rest of the day as a window starting one second after Stop and ending one
        /// second before Start, so the result may wrap past midnight.
        /// </summary>
        public DailyTimespan GetRemainingTimespan()
        {
            int newStart = Stop + 1;
            // When Stop+1 equals Start the window already covers the whole day, and the remainder
            // collapses to Start 0, Stop 0.
            if (newStart == Start)
            {
                return new DailyTimespan { Start = 0, Stop = 0 };
            }
            int newStop = Start - 1;
            return new DailyTimespan { Start = newStart, Stop = newStop };
        }
    }
}
