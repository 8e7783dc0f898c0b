/*
 * Runs a derived class's MainLoopBody over and over on a thread-pool task. A Running, Standby or
 * Stopped state is guarded by one lock, and a ManualResetEvent wakes a loop that waits in standby.
 * StartAsyncProcessor either wakes a standby loop or, from Stopped, raises a generation counter
 * and queues a new loop that begins only after every earlier queued task has finished. Standby
 * parks the loop and StopAsyncProcessor ends it, while ForceStop and Dispose also wait for the
 * tasks and release the watchdog timer. The timer is reset on start and on loop entry, and it
 * calls OnWatchdogTimeout when it expires.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Elsalix.PowerView.Common
{
    public abstract class AsyncProcessor : IDisposable
    {
        /// <summary>
        /// Serialises the state changes made by Start, Stop and Standby; MainLoop reads the state
        /// without taking it.
        /// </summary>
        private readonly object _mainLoopLock = new object();
        /// <summary>
        /// Holds every loop task started by this class; a new loop is chained after all of them, so
        /// a restarted loop begins only once the previous one has returned.
        /// </summary>
        private readonly ConcurrentQueue<Task> _tasks = new ConcurrentQueue<Task>();
        /// <summary>
        /// Manual reset, so it stays signalled until the loop calls Reset after waking, and a Set
        /// made before the loop starts waiting is not lost.
        /// </summary>
        private readonly ManualResetEvent _mainLoopContinue = new ManualResetEvent(false);
        private readonly string _id;
        private readonly WatchdogTimer _watchdogTimer;
        private volatile RunState _mainLoopRunState;
        /// <summary>
        /// True while a thread is inside MainLoop; StopAsyncProcessor uses it to keep waking a loop
        /// that has not left yet although the state already says Stopped.
        /// </summary>
        private bool _mainLoopEntered;
        /// <summary>
        /// Incremented on each start from Stopped. A loop compares it with the value it captured on
        /// entry and exits once they differ, so a superseded loop neither runs the body nor
        /// overwrites the newer run's state.
        /// </summary>
        private volatile int _mainLoopGeneration;

        protected abstract void MainLoopBody();

        protected abstract void OnWatchdogTimeout();

        protected abstract bool ShouldStopRunning { get; }
        public abstract int WatchdogTimeMs { get; }

        /// <summary>
        /// Inheriting members may not set RunState, but only read it. Only the AsyncProcessor may Start/Stop/Standby RunState.
        /// </summary>
        protected RunState MainLoopRunState
        {
            get => _mainLoopRunState;
            set
            {
                // Every change is also logged as a RunState property change.
                _mainLoopRunState = value;
                Log.PropertyChanged(this, "RunState", value);
            }
        }
        public bool IsRunning
        {
            get { return _mainLoopRunState == RunState.Running; }
        }

        protected AsyncProcessor(string id)
        {
            _id = string.Concat(id, "(AsyncProcessor)");
            // WatchdogTimeMs is read here, before the derived constructor body has run, so its
            // value must not depend on fields set there.
            _watchdogTimer = new WatchdogTimer(WatchdogTimeMs);
            _watchdogTimer.TimeExpired += watchdogTimer_TimeExpired;
        }

        protected AsyncProcessor(string id, int watchDogTime) : this(id)
        {
            _watchdogTimer = new WatchdogTimer(watchDogTime);
            _watchdogTimer.TimeExpired += watchdogTimer_TimeExpired;
        }

        protected void StartAsyncProcessor()
        {
            this.DebugWriteLine("AsyncProcessor Start");
            lock (_mainLoopLock)
            {
                this.DebugWriteLine("AsyncProcessor Start lock granted");
                // In standby the loop is still alive and blocked on the event, so it is only
                // woken, not restarted.
                if (this.MainLoopRunState == RunState.Standby)
                {
                    this.DebugWriteLine("Loop running, signal to continue");
                    this.MainLoopRunState = RunState.Running;
                    ResetWatchdogTimer();
                    _mainLoopContinue.Set();
                    return;
                }

                if (this.MainLoopRunState == RunState.Stopped)
                {
                    this.DebugWriteLine("Loop stopped, starting thread");
                    this.MainLoopRunState = RunState.Running;
                    _watchdogTimer.Start();
                    _mainLoopGeneration++;
                    // The generation was raised first so older loops exit; the continuation on all
                    // queued tasks then starts the new loop only after they are done.
                    Task _task = Task.WhenAll(_tasks.ToArray()).ContinueWith(_ => MainLoop(), TaskScheduler.Default);
                    _tasks.Enqueue(_task);
                }
            }
        }

        protected void StopAsyncProcessor()
        {
            // This first check runs outside the lock. When the state is already Stopped but the
            // loop has not left, the event is set again so a loop blocked in standby wakes, sees
            // Stopped and exits; the short sleep gives it time to do so.
            if (this.MainLoopRunState == RunState.Stopped)
            {
                this.DebugWriteLine("AsyncProcessor already stopped");
                if (_mainLoopEntered)
                {
                    this.DebugWriteLine("Still in main loop, will signal again");
                    _mainLoopContinue.Set();
                    Thread.Sleep(5);
                }
                return;
            }

            this.DebugWriteLine("AsyncProcessor trying to Stop");
            lock (_mainLoopLock)
            {
                this.DebugWriteLine("AsyncProcessor Stop lock granted");
                if (this.MainLoopRunState != RunState.Stopped)
                {
                    this.MainLoopRunState = RunState.Stopped;
                    // Frees a loop parked in standby so it can see Stopped and leave.
                    _mainLoopContinue.Set();
                    _watchdogTimer.Stop();
                }
            }
            this.DebugWriteLine("Main loop done: ", _mainLoopEntered ? "No" : "Yes");
            this.DebugWriteLine("AsyncProcessor Stopped");
        }

        public void Standby()
        {
            this.DebugWriteLine("AsyncProcessor trying to Standby");
            lock (_mainLoopLock)
            {
                this.DebugWriteLine("AsyncProcessor Standby lock granted");
                if (this.MainLoopRunState == RunState.Running)
                {
                    this.MainLoopRunState = RunState.Standby;
                    _mainLoopContinue.Set();
                    _watchdogTimer.Stop();
                }
            }
            this.DebugWriteLine("AsyncProcessor Standby");
        }

        public void MainLoop()
        {
            // Captured once, then compared on each pass; see _mainLoopGeneration.
            int generation = _mainLoopGeneration;
            _mainLoopEntered = true;
            this.DebugWriteLine("(MAINLOOP) Entered");
            ResetWatchdogTimer();
            while (generation == _mainLoopGeneration && this.MainLoopRunState != RunState.Stopped && !ShouldStopRunning)
            {
                if (this.MainLoopRunState == RunState.Standby)
                {
                    // Blocks until Start, Stop or Standby sets the event, and Reset then rearms it
                    // for the next wait. The state is checked again afterwards, so a loop woken by
                    // Stop does not run the body.
                    _mainLoopContinue.WaitOne(Timeout.Infinite, false);
                    _mainLoopContinue.Reset();
                }

                if (generation == _mainLoopGeneration && this.MainLoopRunState == RunState.Running)
                {
                    MainLoopBody();
                }

                // Checked after the body as well, so a stop during MainLoopBody or a true
                // ShouldStopRunning ends the loop before another pass.
                if (this.MainLoopRunState == RunState.Stopped || ShouldStopRunning)
                    break;
            }
            this.DebugWriteLine("(MAINLOOP) ended -- this thread will now end");
            // Only the current generation may mark the processor Stopped; a superseded loop leaves
            // the newer run's state alone.
            if (generation == _mainLoopGeneration)
                this.MainLoopRunState = RunState.Stopped;
            // FinalCleanup runs here on every loop exit and again in ForceStop, so overrides may
            // be called more than once.
            FinalCleanup();
            _mainLoopEntered = false;
        }

        protected void ResetWatchdogTimer()
        {
            // Rearms the timer with the current WatchdogTimeMs, which can differ from the value
            // used at construction.
            _watchdogTimer.Reset(WatchdogTimeMs);
        }

        public override string ToString()
        {
            return _id;
        }

        public void ForceStop()
        {
            this.DebugWriteLine("Asyncprocessor ForceStop started");
            StopAsyncProcessor();
            try
            {
                // Waits for the loop tasks to finish before the timer and resources are released.
                if (_tasks.Any())
                    Task.WaitAll(_tasks.ToArray());
            }
            catch (AggregateException exception)
            {
                // Faults of the loop tasks arrive as one AggregateException; each inner exception
                // is logged and none is rethrown.
                Log.WriteLine("\nThe following exceptions have been thrown by WaitAll(): (THIS WAS EXPECTED)");
                for (int i = 0; i < exception.InnerExceptions.Count; i++)
                {
                    Log.WriteLine("\n-------------------------------------------------\n{0}", exception.InnerExceptions[i].ToString( ));
                }
            }
            _watchdogTimer?.Stop();
            _watchdogTimer?.Dispose();
            FinalCleanup();
            this.DebugWriteLine("Asyncprocessor ForceStop done");
        }

        private void watchdogTimer_TimeExpired(object sender, EventArgs e)
        {
            OnWatchdogTimeout();
        }

        protected virtual void FinalCleanup()
        { }
        public virtual void Dispose()
        {
            // Disposing ends in ForceStop, which waits for the loop tasks and disposes the
            // watchdog timer.
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            this.ForceStop();
        }

    }
}
