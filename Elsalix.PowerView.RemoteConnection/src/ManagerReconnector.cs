/*
 * Reopens a TCP connection manager after a listen failure. A handler on the manager's property
 * changes starts a one-second timer when State turns to ListenError. Each tick lowers
 * SecondsRemaining, and when it reaches zero the countdown is cleared and OpenAsync is called.
 * Retrying and SecondsRemaining are raised as property changes. Both the manager's notifications
 * and the timer's Elapsed handler, which System.Timers runs on a pool thread, write this state.
 * Dispose detaches both handlers and stops any countdown.
 */
using System;
using System.ComponentModel;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Timer = System.Timers.Timer;

namespace Elsalix.PowerView.RemoteConnection
{
    /// <summary>
    /// Watches the manager and, each time its State becomes ListenError, counts down secondsBetweenRetry
    /// seconds before calling OpenAsync.
    /// </summary>
    public class ManagerReconnector : INotifyPropertyChanged, IDisposable
    {

        /// <summary>
        /// Once started it keeps raising Elapsed every second until Stop is called, so the
        /// countdown ends only through CancelRestart.
        /// </summary>
        private readonly Timer _timer;
        private readonly ITcpConnectionManager _manager;
        /// <summary>
        /// Full length of each countdown, in seconds. It is not checked, so zero or a negative
        /// value makes the first tick reopen.
        /// </summary>
        private readonly int _secondsBetweenRetry;

        private int _secondRemaining;
        private bool _retrying;

        public ManagerReconnector(ITcpConnectionManager manager, int secondsBetweenRetry)
        {
            _manager = manager;
            _secondsBetweenRetry = secondsBetweenRetry;

            _timer = new Timer(1000d);

            // The handlers are attached at construction, so the reconnector reacts from then until
            // Dispose.
            AttachHandlers();
        }

        private void AttachHandlers()
        {
            _manager.PropertyChanged += _manager_PropertyChanged;
            _timer.Elapsed += _timer_Elapsed;
        }

        private void DetachHandlers()
        {
            _manager.PropertyChanged -= _manager_PropertyChanged;
            _timer.Elapsed -= _timer_Elapsed;
        }

        private void _manager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to any other manager property is passed on as a Retrying change
            // notification; only State can start a countdown.
            if (e.PropertyName != "State")
            {
                OnPropertyChanged("Retrying");
                return;
            }

            if (_manager.State == TcpManagerState.ListenError)
            {
                // Each ListenError notification restarts the countdown from the full value.
                Restart();
            }


        }

        private void Restart()
        {
            Log.WriteLine(this, "Started restart countdown");
            // Retrying must be true before the timer starts, because each tick checks it and
            // cancels the countdown when it is false.
            Retrying = true;
            SecondsRemaining = _secondsBetweenRetry;
            _timer.Start();

        }

        /// <summary>
        /// Any exception from stopping the timer is swallowed, and the counters are cleared
        /// afterwards either way.
        /// </summary>
        private void CancelRestart()
        {
            try
            {
                _timer.Stop();
            }
            catch
            { }

            SecondsRemaining = 0;
            Retrying = false;
        }

        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The countdown is abandoned once the manager reaches Listening or Connected by other
            // means, or Retrying was cleared.
            if (!Retrying || _manager.State == TcpManagerState.Listening || _manager.State == TcpManagerState.Connected)
            {
                CancelRestart();
                return;
            }

            // Worked example: with secondsBetweenRetry 3, the ticks take SecondsRemaining to 2, 1
            // and 0. The third tick, about three seconds after ListenError, reopens.
            SecondsRemaining--;

            if (SecondsRemaining > 0)
            {
                return;
            }

            Log.WriteLine(this, "Now reopening");
            // Reset before reopening, so an open that fails back to ListenError can start a fresh
            // countdown.
            CancelRestart();
            _manager.OpenAsync();
        }

        public int SecondsRemaining
        {
            get { return _secondRemaining; }
            set
            {
                // Only a real change logs and notifies, so setting the same value twice raises
                // nothing.
                if (_secondRemaining != value)
                {
                    _secondRemaining = value;
                    Log.WriteLine(this, _secondRemaining + "s remaining until restart");
                    OnPropertyChanged("SecondsRemaining");
                }
            }
        }

        public bool Retrying
        {
            get { return _retrying; }
            set
            {
                if (_retrying != value)
                {
                    _retrying = value;
                    OnPropertyChanged("Retrying");
                }
            }
        }


        #region PropertyChanged Handling

        /// <summary>
        /// NonSerialized on the event's backing field keeps subscribers out of serialization.
        /// </summary>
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

        [System.Diagnostics.DebuggerStepThrough]
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        #endregion

        #region IDisposable

        ~ManagerReconnector()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the Dispose path detaches the handlers and stops the timer; the finalizer path does
        /// nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                DetachHandlers();
                CancelRestart();
            }
        }

        #endregion
    }
}
