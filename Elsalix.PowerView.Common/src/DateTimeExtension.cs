/*
 * Rounds or cuts DateTime values to a multiple of a tick count while keeping their Kind, and
 * converts to and from OLE Automation day numbers through exact tick arithmetic.
 */
using System;

namespace Elsalix.PowerView.Common
{
    public static class DateTimeExtension
    {
        public static DateTime Round(this DateTime date, long ticks = TimeSpan.TicksPerSecond)
        {
            // Adds half a unit and then trims: with the one-second default, 10:00:00.6 becomes
            // 10:00:01.1 and trims to 10:00:01, while 10:00:00.4 trims to 10:00:00.
            if (ticks > 1)
                return Trim(new DateTime(date.Ticks + ticks / 2, date.Kind), ticks);
            else
                return date;
        }

        public static DateTime Trim(this DateTime date, long ticks)
        {
            return new DateTime((date.Ticks / ticks) * ticks, date.Kind);
        }

        public static DateTime Truncate(this DateTime dateTime, TimeSpan timeSpan)
        {
            if (timeSpan == TimeSpan.Zero) return dateTime;
            // Subtracts the remainder: 10:07 truncated to 5 minutes gives 10:05.
            return dateTime.AddTicks(-(dateTime.Ticks % timeSpan.Ticks));
        }

        // OleAutomation Date rounding

        private static readonly DateTime OaEpoch = new DateTime(1899, 12, 30);
        public static DateTime FromOADatePrecise(double d)
        {
            // The negated comparison also rejects NaN.
            if (!(d >= 0)) throw new ArgumentOutOfRangeException();

            return (OaEpoch + TimeSpan.FromTicks(Convert.ToInt64(d * TimeSpan.TicksPerDay)));
        }

        public static double ToOADatePrecise(this DateTime dt)
        {
            if ((dt < OaEpoch)) throw new ArgumentOutOfRangeException();
            return Convert.ToDouble(((dt - OaEpoch).Ticks)) / TimeSpan.TicksPerDay;
        }

    }
}
