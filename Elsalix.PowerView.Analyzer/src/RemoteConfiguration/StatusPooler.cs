using System;
using System.Collections.Generic;
using System.Timers;
using Elsalix.PowerView.V3.Common.Commands;
using ICommand = Elsalix.PowerView.V3.Common.Commands.ICommand;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    /// <summary>
    /// Class for status pooling.
    /// </summary>
    public class StatusPooler : IDisposable
    {
        /// <summary>
        /// The queue
        /// </summary>
        private readonly Queue<ICommand> _queue;

        /// <summary>
        /// Passed unchanged to every status command, so the same callbacks receive all poll
        /// results.
        /// </summary>
        private readonly Action<RecorderStatusInfo> _statusRead;
        private readonly Action _statusError;

        /// <summary>
        /// The timer
        /// </summary>
        private readonly Timer _timer;

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusPooler" /> class.
        /// </summary>
        /// <param name="timer">The timer.</param>
        /// <param name="queue">The queue.</param>
        /// <param name="statusRead"></param>
        /// <param name="statusError"></param>
        public StatusPooler(Timer timer, Queue<ICommand> queue, Action<RecorderStatusInfo> statusRead, Action statusError)
        {
            _timer = timer;
            // Subscribed here and removed in Dispose; the timer's own interval decides how often
            // status is requested.
            _timer.Elapsed += Timer_Elapsed;
            _queue = queue;
            _statusRead = statusRead;
            _statusError = statusError;
        }

        /// <summary>
        /// Handles the Elapsed event of the Timer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ElapsedEventArgs" /> instance containing the event data.</param>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Each tick only queues a command; whoever drains the queue sends it and invokes the
            // callbacks.
            var statusCommand = new RecorderStatusCmd()
            {
                FinishedCallbackSuccess = _statusRead,
                FinishedCallbackError = _statusError,
            };
            // Queue<T> is not thread-safe, and timer ticks run on thread-pool threads, so the
            // consumer must not dequeue concurrently without its own locking.
            _queue.Enqueue(statusCommand);
        }

        /// <summary>
        /// Starts the pooling on demand.
        /// </summary>
        public void Start()
        {
            _timer.Start();
        }

        /// <summary>
        /// Stops the status pooling.
        /// </summary>
        public void Stop()
        {
            _timer.Stop();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Unhooked before disposal so that a tick already in flight after Dispose cannot
            // enqueue through this instance.
            _timer.Elapsed -= Timer_Elapsed;
            // The injected timer is disposed here, so it must not be shared with other owners.
            _timer.Dispose();
        }
    }
}
