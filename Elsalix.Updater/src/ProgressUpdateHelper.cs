using System;

namespace Elsalix.Updater
{
    /// <summary>
    /// Measures the download speed between progress reports and says when the given number of
    /// seconds has passed since the last time an update was due, so that slow outputs such as the
    /// log are not written on every report.
    /// </summary>
    public class ProgressUpdateHelper
    {
        private readonly TimeSpan _interval;
        private DateTime _lastTime = DateTime.Now;
        private DateTime _lastDueTime = DateTime.Now;
        private long _lastBytes;

        public ProgressUpdateHelper(int intervalSeconds)
        {
            _interval = TimeSpan.FromSeconds(intervalSeconds);
        }

        /// <summary>
        /// Bytes per second between the last two reports.
        /// </summary>
        public double UpdateSpeed { get; private set; }

        /// <summary>
        /// True for the report that comes first after the interval has passed.
        /// </summary>
        public bool IsUpdateNecessary { get; private set; }

        public void UpdateProgress(long bytes)
        {
            DateTime now = DateTime.Now;
            double seconds = (now - _lastTime).TotalSeconds;
            if (seconds > 0 && bytes >= _lastBytes)
            {
                UpdateSpeed = (bytes - _lastBytes) / seconds;
            }

            _lastBytes = bytes;
            _lastTime = now;

            IsUpdateNecessary = now - _lastDueTime >= _interval;
            if (IsUpdateNecessary)
            {
                _lastDueTime = now;
            }
        }
    }
}
