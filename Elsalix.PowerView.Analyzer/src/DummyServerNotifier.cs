/*
 * Stands in for a server notifier and does no network activity: registering a client and stopping
 * do nothing, and the registration state starts as a SuccessCaution result. State and the
 * DataReceived event change only when calling code sets State or calls FireDataReceived. Each real
 * change to State is logged and reported through PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Elsalix.PowerView.Common;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.RemoteConnection;

namespace Elsalix.PowerView.Analyzer
{
    public class DummyServerNotifier : IServerNotifier
    {
        /// <summary>
        /// Preset result, so readers of State see a cautionary success before anything is assigned.
        /// </summary>
        private volatile IServerRegistrationResult _state = new ServerRegistrationResult(ResultType.SuccessCaution, "Success", "203.0.113.10" );
        public void RegisterClient(int port)
        {

        }

        public void Stop()
        {

        }

        public IRemoteServerConfiguration Config
        {
            get { return SettingsHelper<ViewOptions>.Current.Connection; }
        }

        public IServerRegistrationResult State
        {
            get { return _state; }
            set
            {
                // Comparison on an interface type is by reference, so assigning a different object
                // with equal contents still raises the notification.
                if( _state != value )
                {
                    _state = value;
                    OnPropertyChanged("State");
                }
            }
        }

        /// <summary>
        /// Lets calling code push a registration result to DataReceived subscribers by hand; with
        /// no subscribers nothing happens.
        /// </summary>
        public void FireDataReceived(IServerRegistrationResult result)
        {
            if (DataReceived != null)
            {
                DataReceived(this, new EventArgsExt<IServerRegistrationResult>(result));
            }
        }
        public event EventHandlerExt<IServerNotifier, IServerRegistrationResult> DataReceived;
        #region INotifyPropertyChanged Members

        [Description("Raised when PropertyChanged.")]
        public event PropertyChangedEventHandler PropertyChanged;

        [DebuggerStepThrough]
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Reads the named property back by name for the log line, then notifies through a
            // local copy of the handler, so an unsubscribe between the check and the call cannot
            // leave it null.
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
    }
}
