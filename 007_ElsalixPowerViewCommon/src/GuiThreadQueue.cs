using System.Collections.Generic;
using System.Threading;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Runs an action later on the thread that queued it (the GUI thread), after the given delay,
    /// so a window can finish showing first. End drops whatever is still waiting.
    /// </summary>
    public static class GuiThreadQueue
    {
        private static readonly List<Timer> _pending = new List<Timer>();
        private static bool _ended;

        public static void Add(ThreadStart action, int delayMilliseconds = 0)
        {
            var context = SynchronizationContext.Current;
            Timer timer = null;
            timer = new Timer(state =>
            {
                lock (_pending)
                {
                    if (!_pending.Remove(timer))
                        return;
                }
                timer.Dispose();
                if (context != null)
                    context.Post(s => Run(action), null);
                else
                    Run(action);
            }, null, Timeout.Infinite, Timeout.Infinite);

            lock (_pending)
            {
                if (_ended)
                {
                    timer.Dispose();
                    return;
                }
                _pending.Add(timer);
            }
            timer.Change(delayMilliseconds < 0 ? 0 : delayMilliseconds, Timeout.Infinite);
        }

        /// <summary>
        /// Called when the application exits: nothing queued runs after this.
        /// </summary>
        public static void End()
        {
            lock (_pending)
            {
                _ended = true;
                foreach (var timer in _pending)
                    timer.Dispose();
                _pending.Clear();
            }
        }

        private static void Run(ThreadStart action)
        {
            if (!_ended)
                action();
        }
    }
}
