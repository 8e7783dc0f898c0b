/*
 * Polls an instrument every three seconds by placing a time request on the command queue passed
 * in, but only when that queue is empty. When a time reply succeeds, its date, time zone and
 * GpsRtc value are stored and raised as an event, and a recorder status command is queued next.
 * That command's success or failure is reported through separate events. Both places that write to
 * the queue lock on the queue object itself. Start and Stop control the timer, and Dispose
 * releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Elsalix.PowerView.V3.Common.Commands;
using Elsalix.PowerView.V3.Common.Commands.Base;

namespace Elsalix.PowerView.Analyzer.RemoteConfiguration
{
    public class StatusPoller : IStatusPoller
    {
        private readonly RecorderStatusCommandProvider _recorderStatusCommandProvider;
        private readonly Queue<ICommand> _queue;
        private readonly Timer _timer;
        private readonly int _protocolVersion;
        private bool _disposed;


        public int GpsRtc { get; set; }
        public event EventHandler<InstrumentTimeResponseArgs> InstrumentDateTimeReceived;
        public event EventHandler<RecorderStatusInfo> RecorderStatusReceived;
        public event EventHandler RecorderStatusError;

        public StatusPoller(RecorderStatusCommandProvider recorderStatusCommandProvider, Queue<ICommand> queue, int protocolVersion)
        {
            // The interval is in milliseconds, and each tick can queue at most one time request.
            _timer = new Timer(3000);
            _recorderStatusCommandProvider = recorderStatusCommandProvider;
            _queue = queue;
            _protocolVersion = protocolVersion;

            AttachHandlers();
        }

        void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            GenerateTimeCommand();
        }

        private void GenerateTimeCommand()
        {
            // Only generate poll if there is nothing to send to the instrument... This will generally be the case
            lock (_queue)
            {
                // A tick is skipped whenever any command is waiting, so polling never adds to
                // pending work. The check and the enqueue share one lock, so they act as one step
                // for code that locks the same queue.
                if (_queue.Any())
                {
                    return;
                }

                var cmds = new GetTimeCmd(_protocolVersion)
                {
                    FinishedCallbackSuccess = GetRecorderStatus
                };

                _queue.Enqueue(cmds);
            }
        }

        private void GetRecorderStatus(InstrumentTimeResponse response)
        {
            OnInstrumentTimeReceived(new InstrumentTimeResponseArgs(response.DateTime, response.TimeZone, response.GpsRtc));
            // Status is requested only after the time event has been raised, so handlers see the
            // instrument time first.
            var cmds = _recorderStatusCommandProvider.GetCommand();
            cmds.FinishedCallbackSuccess = OnRecorderStatusReceived;
            cmds.FinishedCallbackError = OnRecorderStatusError;
            lock (_queue)
            {
                _queue.Enqueue(cmds);
            }
        }

        private void OnInstrumentTimeReceived(InstrumentTimeResponseArgs instrumentTimeResponse)
        {
            // Stored before the event fires, so handlers that read GpsRtc get the new value.
            GpsRtc = instrumentTimeResponse.GpsRtc;
            InstrumentDateTimeReceived?.Invoke(null,instrumentTimeResponse);
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        private void AttachHandlers()
        {
            _timer.Elapsed += Timer_Elapsed;
        }

        private void DetachHandlers()
        {
            _timer.Elapsed -= Timer_Elapsed;
        }

        protected virtual void OnRecorderStatusReceived(RecorderStatusInfo e)
        {
            RecorderStatusReceived?.Invoke(this, e);
        }

        protected virtual void OnRecorderStatusError()
        {
            RecorderStatusError?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Later calls return here, so the timer is disposed only once.
            if (_disposed) { return; }

            if (disposing)
            {
                _timer.Dispose();
                DetachHandlers();
            }

            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
