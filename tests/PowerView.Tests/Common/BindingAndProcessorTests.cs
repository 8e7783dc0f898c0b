/*
 * Checks two shared helpers. The first is the fluent binding of a NotifyPropertyChangedBase object
 * to a TextBox, which converts the value both ways. The second is AsyncProcessor's background loop
 * together with its watchdog. The Loop subclass counts its passes and feeds the watchdog only
 * while FeedWatchdog is set. It signals a timeout through an event that the test thread waits on.
 * The test measures running, stopping and the timeout with sleeps and waits, so its numbers are
 * sized well above the 20 ms loop pass.
 */
using System.Threading;
using System.Windows.Forms;
using Elsalix.PowerView.Common;
using Xunit;

namespace PowerView.Tests.Common
{
    /// <summary>
    /// The fluent data binding of settings to controls, and the background loop with its watchdog.
    /// </summary>
    public class BindingAndProcessorTests
    {
        public class Data : NotifyPropertyChangedBase
        {
            private int _count = 5;

            public int Count
            {
                get => _count;
                // Raising the change notification is what lets the bound text box refresh when
                // Count is set from code.
                set { _count = value; OnPropertyChanged(); }
            }
        }

        [Fact]
        public void BoundTextBoxShowsTheValueAndWritesItBack()
        {
            var data = new Data();
            using (var form = new Form())
            {
                var textBox = new TextBox();
                form.Controls.Add(textBox);
                form.Show();
                // The binding info takes the property name, a formatter from int to text and a
                // parser back; 5 becomes "#5", and "#12" has its leading '#' trimmed, leaving
                // "12", which parses to 12.
                var binding = BindingHelper.Bind(data).To(textBox).Using(new TextBoxBindingInfo<int>("Count", c => "#" + c, t => int.Parse(t.TrimStart('#'))));
                Assert.Equal("#5", textBox.Text);

                data.Count = 8;
                Assert.Equal("#8", textBox.Text);

                textBox.Text = "#12";
                // Setting Text alone does not push the value here; WriteValue writes it back
                // through the parser explicitly.
                textBox.DataBindings[0].WriteValue();
                Assert.Equal(12, data.Count);

                binding.Clear();
                Assert.Equal(0, textBox.DataBindings.Count);
            }
        }

        private class Loop : AsyncProcessor
        {
            /// <summary>
            /// A public field, not a property, so that Interlocked.Increment can take it by ref
            /// from the loop thread while the test thread reads it.
            /// </summary>
            public int Passes;
            public readonly ManualResetEventSlim TimedOut = new ManualResetEventSlim();
            /// <summary>
            /// Volatile because the test thread writes it while the loop thread reads it on every
            /// pass.
            /// </summary>
            public volatile bool FeedWatchdog = true;

            public Loop() : base("test") { }

            /// <summary>
            /// 300 ms is many times the 20 ms pass, so a loop that feeds the watchdog never lets it
            /// expire.
            /// </summary>
            public override int WatchdogTimeMs => 300;
            /// <summary>
            /// Returning false keeps the loop running until StopAsyncProcessor is called.
            /// </summary>
            protected override bool ShouldStopRunning => false;
            public void Start() => StartAsyncProcessor();
            public void Stop() => StopAsyncProcessor();

            protected override void MainLoopBody()
            {
                Interlocked.Increment(ref Passes);
                if (FeedWatchdog)
                    ResetWatchdogTimer();
                Thread.Sleep(20);
            }

            protected override void OnWatchdogTimeout() => TimedOut.Set();
        }

        [Fact]
        public void ProcessorLoopRunsUntilStoppedAndItsWatchdogFiresWhenNotFed()
        {
            using (var loop = new Loop())
            {
                loop.Start();
                // At about 20 ms per pass, 600 ms gives roughly 30 passes, comfortably above the 5
                // asserted.
                Thread.Sleep(600);
                Assert.True(loop.IsRunning);
                Assert.False(loop.TimedOut.IsSet);
                Assert.True(loop.Passes > 5);

                loop.FeedWatchdog = false;
                // With feeding stopped, the watchdog should expire about 300 ms later; 3000 ms
                // leaves headroom on a slow machine.
                Assert.True(loop.TimedOut.Wait(3000));

                loop.Stop();
                // The first wait lets the current pass finish; the pass count must then stay
                // unchanged over a further 200 ms, showing the loop has ended.
                Thread.Sleep(200);
                int passes = loop.Passes;
                Thread.Sleep(200);
                Assert.False(loop.IsRunning);
                Assert.Equal(passes, loop.Passes);
            }
        }
    }
}
