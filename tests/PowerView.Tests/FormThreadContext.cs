using System.Threading;
using System.Windows.Forms;

namespace PowerView.Tests
{
    /// <summary>
    /// Runs what is posted to it (an await's continuation, a GuiThreadQueue action) on the thread of the given control.
    /// Mono's WindowsFormsSynchronizationContext posts to the first thread that ran a window in the process, which in
    /// a full test run is another test's thread, so a test that runs windows on its own thread installs this one.
    /// </summary>
    internal sealed class FormThreadContext : SynchronizationContext
    {
        private readonly Control _control;

        public FormThreadContext(Control control) => _control = control;

        public override void Post(SendOrPostCallback d, object state) => _control.BeginInvoke(d, state);
    }
}
