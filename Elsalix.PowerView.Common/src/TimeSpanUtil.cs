/*
 * Converts whole minutes, hours and days to seconds with int arithmetic, and seconds back to
 * fractional units as doubles.
 */
namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Conversions between durations in seconds and in larger units.
    /// </summary>
    public static class TimeSpanUtil
    {
        private const int SecondsPerMinute = 60;
        private const int SecondsPerHour = 60 * SecondsPerMinute;
        private const int SecondsPerDay = 24 * SecondsPerHour;

        public static int ConvertMinutesToSeconds(int minutes) => minutes * SecondsPerMinute;

        public static int ConvertHoursToSeconds(int hours) => hours * SecondsPerHour;

        /// <summary>
        /// 86400 seconds a day; int results hold only for up to 24855 days, and
        /// ConvertHoursToSeconds only up to 596523 hours.
        /// </summary>
        public static int ConvertDaysToSeconds(int days) => days * SecondsPerDay;

        public static double ConvertSecondsToMinutes(int seconds) => (double)seconds / SecondsPerMinute;

        public static double ConvertSecondsToHours(int seconds) => (double)seconds / SecondsPerHour;

        public static double ConvertSecondsToDays(int seconds) => (double)seconds / SecondsPerDay;
    }
}
