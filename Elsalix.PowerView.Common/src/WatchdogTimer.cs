using System;
using System.Timers;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Raises TimeExpired once when it runs for its whole interval without being reset. Reset
    /// starts the count again from zero, also after Stop or after it expired.
    /// </summary>
    public class WatchdogTimer : IDisposable
    {
        private readonly Timer _timer;

        public event EventHandler TimeExpired;

        public WatchdogTimer(int milliseconds)
        {
            _timer = new Timer(Math.Max(1, milliseconds)) { AutoReset = false };
            _timer.Elapsed += (sender, e) => TimeExpired?.Invoke(this, EventArgs.Empty);
        }

        public bool Enabled => _timer.Enabled;

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        public void Reset()
        {
            _timer.Stop();
            _timer.Start();
        }

        public void Reset(int milliseconds)
        {
            _timer.Stop();
            _timer.Interval = Math.Max(1, milliseconds);
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
