using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Elsalix.PowerView.Common
{
    /// <summary>
    /// Runs an action later on the GUI thread, after the given delay,
    /// so a window can finish showing first. End drops whatever is still waiting.
    /// </summary>
    public static class GuiThreadQueue
    {
        private static readonly List<Timer> _pending = new List<Timer>();
        private static bool _ended;

        public static void Add(ThreadStart action, int delayMilliseconds = 0)
        {
            // A caller on a worker thread has no context of its own: its action goes to the GUI
            // thread through an open form.
            var context = SynchronizationContext.Current;
            if (context == null && System.Windows.Forms.Application.OpenForms.Count > 0)
                context = new FormContext();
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

        private class FormContext : SynchronizationContext
        {
            /// <summary>
            /// The first open form whose window exists when the action is due runs it; with no such
            /// form (the windows are closing) the action is dropped, as End drops waiting ones.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                try
                {
                    var form = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(f => f.IsHandleCreated);
                    form?.BeginInvoke(d, state);
                }
                catch (System.InvalidOperationException)
                {
                }
            }
        }

        private static void Run(ThreadStart action)
        {
            if (!_ended)
                action();
        }
    }
}
