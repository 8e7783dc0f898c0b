/*
 * Imitates a TCP connection manager without any socket: opening and closing only move State
 * between Listening and Stopped, sent data is discarded, and UPnP support is always reported.
 * Port, client address, link and forwarding flags, state and last server callback result are plain
 * fields. Their setters log and raise PropertyChanged only when the value actually changes.
 * NewClientConnected and ServerCallbackSuccess are raised only when calling code invokes the
 * matching Fire methods, so the whole sequence of connection events is driven from outside.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;

namespace Elsalix.PowerView.Analyzer
{
    public class DummyTcpConnectionMgr : ITcpConnectionManager
    {
        private volatile bool _linkActive;
        private volatile bool _fwdSuccess;
        /// <summary>
        /// Starts at the default value of TcpManagerState until Open or Close assigns it.
        /// </summary>
        private volatile TcpManagerState _state;
        private volatile int _port = 5000;
        private volatile string _clientIp = "203.0.113.23";
        /// <summary>
        /// Callback result reported before anything sets LastServerCallbackResult.
        /// </summary>
        private volatile ResultType _resultType = ResultType.ClientIncompatibleSoftware;
        public void Open()
        {
            State = TcpManagerState.Listening;
        }

        /// <summary>
        /// Runs Open on a task and returns at once, so the State change and its PropertyChanged
        /// notification happen on a pool thread, possibly after this method has returned.
        /// </summary>
        public void OpenAsync()
        {
            Task.Factory.StartNew(Open);
        }

        public void Close()
        {
            State = TcpManagerState.Stopped;
        }

        /// <summary>
        /// Accepts the data and drops it; nothing is sent or queued.
        /// </summary>
        public void SendToClient(byte[] data)
        {

        }

        public int Port
        {
            get
            {
                return _port;
            }
            set
            {
                // Equal values are skipped, so setting the same port twice raises at most one
                // notification.
                if( _port != value )
                {
                    _port = value;
                    OnPropertyChanged("Port");
                }
            }
        }

        public string ClientIP
        {
            get
            {
                return _clientIp;
            }
            set
            {
                if (_clientIp != value)
                {
                    _clientIp = value;
                    OnPropertyChanged("ClientIP");
                }
            }
        }

        public bool LinkActive
        {
            get
            {
                return _linkActive;
            }
            set
            {
                if( _linkActive != value )
                {
                    _linkActive = value;
                    OnPropertyChanged("LinkActive");
                }
            }
        }

        public bool RouterSupportsUPnP
        {
            // Always true, whatever the network.
            get { return true; }
        }

        public bool PortForwardedSuccessfully
        {
            get
            {
                return _fwdSuccess;
            }
            set
            {
                if (_fwdSuccess != value)
                {
                    _fwdSuccess = value;
                    OnPropertyChanged("PortForwardedSuccessfully");
                }
            }
        }

        public event EventHandler<TcpDataEventArgs> DataReceived;
        public TcpManagerState State
        {
            get
            {
                return _state;
            }
            set
            {
                if( _state != value )
                {
                    _state = value;
                    OnPropertyChanged("State");
                }
            }
        }

        public ResultType LastServerCallbackResult
        {
            get
            {
                return _resultType;
            }
            set
            {
                if( _resultType != value)
                {
                    _resultType = value;
                    OnPropertyChanged("LastServerCallbackResult");
                }
            }
        }

        /// <summary>
        /// Unlike the other settable properties, this one raises no PropertyChanged.
        /// </summary>
        public bool KeyMismatch { get; set; }

        /// <summary>
        /// Raises NewClientConnected with the given socket arguments; without subscribers the call
        /// does nothing.
        /// </summary>
        public void FireNewClientConnected(TcpSocketEventArgs sock)
        {
            if (NewClientConnected != null) NewClientConnected(this, sock);
        }
        public event EventHandler<TcpSocketEventArgs> NewClientConnected;

        public void FireServerCallbackSuccess( ServerCallbackEventArgs args )
        {
            if (ServerCallbackSuccess != null) ServerCallbackSuccess(this, args);
        }
        public event EventHandler<ServerCallbackEventArgs> ServerCallbackSuccess;

        /// <summary>
        /// Disposing only closes, which sets State to Stopped and notifies only if it was not
        /// already stopped.
        /// </summary>
        public void Dispose()
        {
            Close();
        }

        #region INotifyPropertyChanged Members
        [Description("Raised when PropertyChanged.")]
        public event PropertyChangedEventHandler PropertyChanged;
        [DebuggerStepThrough]
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Logs the new value read back through the property accessor cache, then raises the
            // event through a local copy of the handler.
            Log.WriteLine(this, propertyName, " changed to ", PropertyAccessorCache.GetValue(this, propertyName).ToString());
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        [DebuggerStepThrough]
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            Log.WriteLine(this, e.PropertyName, " changed to ", PropertyAccessorCache.GetValue(this, e.PropertyName).ToString());
            var handler = PropertyChanged;
            if (handler != null) handler(this, e);
        }
        #endregion

        protected virtual void OnDataReceived(TcpDataEventArgs e)
        {
            var handler = DataReceived;
            if (handler != null) handler(this, e);
        }
    }
}
