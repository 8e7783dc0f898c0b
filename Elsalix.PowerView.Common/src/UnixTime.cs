using System;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// A time as seconds since 1 January 1970, the way the instruments count it.
    /// </summary>
    public struct UnixTime
    {
        public static readonly DateTime MinUnixDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);

        public UnixTime(uint time)
        {
            Time = time;
        }

        public uint Time { get; }

        public DateTime ToDateTime() => ConvertToDateTime(Time);

        public static DateTime ConvertToDateTime(long seconds)
        {
            return MinUnixDateTime.AddSeconds(seconds);
        }

        public static DateTime ConvertToDateTime(long seconds, long milliseconds)
        {
            return MinUnixDateTime.AddSeconds(seconds).AddMilliseconds(milliseconds);
        }

        /// <summary>
        /// Whole seconds; a time before 1970 gives 0.
        /// </summary>
        public static UnixTime FromDateTime(DateTime dateTime)
        {
            var seconds = (dateTime - MinUnixDateTime).TotalSeconds;
            return new UnixTime(seconds <= 0 ? 0 : (uint)Math.Min(uint.MaxValue, Math.Floor(seconds)));
        }
    }
}
