using System.Threading;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Gathers bursts of update requests: a waiting thread wakes once after the requests stop for a while.
    /// </summary>
    internal class DelayedGuiEvent
    {
        private readonly object _lock = new object();
        private bool _notified;
        private bool _closed;

        public void Notify()
        {
            lock (_lock)
            {
                _notified = true;
                Monitor.PulseAll(_lock);
            }
        }

        /// <summary>
        /// Blocks until Notify is called, then until no further Notify comes for the given time; Close ends the wait.
        /// </summary>
        public void WaitNotifyAndWaitUntilIdle(int idleMilliseconds)
        {
            lock (_lock)
            {
                while (!_notified && !_closed)
                {
                    Monitor.Wait(_lock);
                }
                while (_notified && !_closed)
                {
                    _notified = false;
                    Monitor.Wait(_lock, idleMilliseconds);
                }
                _notified = false;
            }
        }

        public void Close()
        {
            lock (_lock)
            {
                _closed = true;
                Monitor.PulseAll(_lock);
            }
        }
    }
}
