/*
 * Drives registration of the manager's port with a server notifier and retries failed
 * registrations. Manager state changes decide when to begin (Listening), when to register again
 * (Listening after Connected) and when to give up (Closed or ListenError). Server state changes
 * decide whether a failed result starts a countdown. Each countdown runs on a one-second timer and
 * ends with another RegisterClient call, whose result comes back through the server handler. The
 * retry counter is shared by these paths and reset only by StartIfNeeded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Timer = System.Timers.Timer;

namespace Elsalix.PowerView.RemoteConnection
{
    /// <summary>
    /// Retries server registration on the manager's port after a countdown, at most retryTimes per
    /// start. It stops on Registered, AlreadyRegistered or a full-stop result.
    /// </summary>
    public class ServerReconnector : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// These results end retrying outright instead of starting another countdown.
        /// </summary>
        private readonly List<ResultType> _fullStopResults = new List<ResultType>(EnumerableHelper.From(ResultType.NoRouteToHost, ResultType.MaxRetryExceeded));

        private readonly Timer _timer;
        private readonly IServerNotifier _server;
        private readonly ITcpConnectionManager _manager;
        /// <summary>
        /// Upper limit on countdowns between resets of _retryCount. With 3, Retry runs at most
        /// three times, since the fourth failure finds 3 &lt; 3 false in ShouldRetry.
        /// </summary>
        private readonly int _maxRetryTimes;
        private readonly int _secondsBetweenRetry;

        private int _secondRemaining;
        private bool _retrying;
        /// <summary>
        /// Last state handled by the manager handler, used to skip repeats and to tell whether the
        /// link was Connected before.
        /// </summary>
        private TcpManagerState _previousState;
        private int _retryCount;

        public ServerReconnector(IServerNotifier server, ITcpConnectionManager manager, int retryTimes, int secondsBetweenRetry)
        {
            _server = server;
            _manager = manager;
            _timer = new Timer(1000d);
            _maxRetryTimes = retryTimes;
            _secondsBetweenRetry = secondsBetweenRetry;
            AttachHandlers();
        }

        /// <summary>
        /// Resets the retry budget, then registers only if the server's current result allows it.
        /// </summary>
        public void StartIfNeeded()
        {
            _retryCount = 0;
            var result = _server.State.Type;
            // && binds tighter than ||, so NoRouteToHost registers even while Retrying is true.
            // Other results need ShouldRetry to hold and no countdown running. A success result or
            // MaxRetryExceeded does nothing.
            if (result == ResultType.NoRouteToHost || (ShouldRetry(result)) && !Retrying)
                Start();
        }

        /// <summary>
        /// Registers without touching the retry count or the countdown.
        /// </summary>
        public void Start()
        {
            _server.RegisterClient(_manager.Port);
        }

        /// <summary>
        /// Ends any countdown first, then stops the server side.
        /// </summary>
        public void Stop()
        {
            StopRetrying();
            _server.Stop();
        }

        private void AttachHandlers()
        {
            _server.PropertyChanged += _server_PropertyChanged;
            _manager.PropertyChanged += _manager_PropertyChanged;
            _timer.Elapsed += _timer_Elapsed;
        }

        private void DetachHandlers()
        {
            _server.PropertyChanged -= _server_PropertyChanged;
            _manager.PropertyChanged -= _manager_PropertyChanged;
            _timer.Elapsed -= _timer_Elapsed;
        }

        public int SecondsRemaining
        {
            get { return _secondRemaining; }
            protected set
            {
                if (_secondRemaining != value)
                {
                    _secondRemaining = value;
                    OnPropertyChanged("SecondsRemaining");
                }
            }
        }

        public bool Retrying
        {
            get { return _retrying; }
            protected set
            {
                if (_retrying != value)
                {
                    _retrying = value;
                    OnPropertyChanged("Retrying");
                }
            }
        }

        /// <summary>
        /// Worked example: with secondsBetweenRetry 5, the ticks give 4, 3, 2, 1 and 0, and the
        /// fifth tick registers again. With 0, the first tick drops to -1 and registers at once.
        /// </summary>
        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            SecondsRemaining--;

            if (SecondsRemaining <= 0)
            {
                // The countdown is cleared before registering, so the next failed result can start
                // a new one through Retry.
                StopRetrying();
                _server.RegisterClient(_manager.Port);
            }
        }

        private void _manager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "State")
            {
                return;
            }

            Log.WriteLine(this, "_manager_PropertyChanged (state)");
            Log.WriteLine(this, "new state: ", _manager.State.ToString());

            // Repeats of the same state are ignored, except Closed, which always stops again.
            if (_manager.State == _previousState && _manager.State != TcpManagerState.Closed)
            {
                return;
            }

            // Read before _previousState is overwritten, since it records whether the state being
            // left was Connected.
            bool linkEnded = _previousState == TcpManagerState.Connected;
            _previousState = _manager.State;

            // Closed or ListenError ends both the retries and the server link.
            if (_manager.State == TcpManagerState.Closed || _manager.State == TcpManagerState.ListenError)
            {
                Log.WriteLine(this, "stopping");
                Stop();
                return;
            }

            if (_manager.State == TcpManagerState.Listening)
            {
                // A link that has ended used the registration; the port registers again.
                if (linkEnded)
                {
                    _server.Stop();
                }
                StartIfNeeded();
            }
        }

        private void _server_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "State") { return; }
            CheckIfShouldCountNow();
        }

        /// <summary>
        /// Success returns without touching the countdown, a retryable failure starts one, and a
        /// full-stop result ends it. When none applies, because the retry budget is used up,
        /// nothing changes.
        /// </summary>
        private void CheckIfShouldCountNow()
        {
            var resultType = _server.State.Type;

            if (Success(resultType)) { return; }
            if (ShouldRetry(resultType))
            {
                Retry();
                return;
            }
            if (ShouldStopRetrying(resultType))
            {
                StopRetrying();
                return;
            }
        }

        private bool ShouldRetry(ResultType resultType)
        {
            // A result is retryable when it is neither full-stop nor success and the budget is not
            // used up.
            return !ShouldStopRetrying(resultType) && !Success(resultType) && _retryCount < _maxRetryTimes;
        }

        private bool ShouldStopRetrying(ResultType resultType)
        {
            return _fullStopResults.Contains(resultType);
        }

        /// <summary>
        /// Registered and AlreadyRegistered count as success here.
        /// </summary>
        private bool Success(ResultType resultType)
        {
            return resultType == ResultType.Registered || resultType == ResultType.AlreadyRegistered;
        }

        /// <summary>
        /// Clears the displayed values and stops the timer; the retry count is kept.
        /// </summary>
        public void StopRetrying()
        {
            SecondsRemaining = 0;
            Retrying = false;
            _timer.Stop();
        }

        private void Retry()
        {
            // A countdown already running is not restarted or counted again.
            if (Retrying) { return; }

            // The count goes up when a countdown starts, not when it ends.
            _retryCount++;
            SecondsRemaining = _secondsBetweenRetry;
            Retrying = true;
            _timer.Start();
        }

        #region PropertyChanged Handling

        [field: NonSerialized]
        [Description("Raised when PropertyChanged.")]
        public event PropertyChangedEventHandler PropertyChanged;

        [System.Diagnostics.DebuggerStepThrough]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region IDisposable

        ~ServerReconnector()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the Dispose path unhooks the handlers and calls Stop, which also stops the server;
        /// the finalizer path does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                DetachHandlers();
                Stop();
            }
        }

        #endregion
    }
}
