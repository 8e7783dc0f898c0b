using System;
using System.Windows.Forms;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Runs an action on a control's own thread: at once when the caller is on it, otherwise
    /// through Invoke.
    /// </summary>
    public static class ControlExtensions
    {
        public static void InvokeIfRequired<T>(this T control, Action<T> action) where T : Control
        {
            if (control.InvokeRequired)
                control.Invoke(new Action(() => action(control)));
            else
                action(control);
        }

        public static void InvokeIfRequired(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
    }

    /// <summary>
    /// Runs an action once, a given number of milliseconds later, on the thread that asked
    /// (through a WinForms timer, so the caller's current event finishes first).
    /// </summary>
    public static class PostponeTimer
    {
        public static void Execute(Action action, int delayMs)
        {
            var timer = new Timer { Interval = Math.Max(1, delayMs) };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                timer.Dispose();
                action();
            };
            timer.Start();
        }
    }
}
