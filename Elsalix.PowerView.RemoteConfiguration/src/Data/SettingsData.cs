/*
 * Gathers every instrument setting group into one root object and turns a change inside any group
 * into a change notification for the root property that holds it. Listeners on the root therefore
 * learn which section changed, but not which field within it. Every setter follows the same steps:
 * it unhooks its handler from the group it held, stores the new group, hooks the handler onto that
 * group if it is not null, and then announces the property. The constructor fills every section
 * with a fresh instance through these setters, so each one starts out subscribed.
 */
using Elsalix.PowerView.Common;
using Elsalix.PowerView.RemoteConfiguration.Data.Settings;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Elsalix.PowerView.RemoteConfiguration.Data
{
    public class SettingsData : NotifyPropertyChangedBase
    {
        public GeneralSetup General
        {
            get { return _general; }
            set
            {
                // Assigning the instance already held does nothing, so no notification is raised
                // and the handler is not attached twice.
                if (value != _general)
                {
                    // Unhooking first stops a replaced group from still forwarding its changes
                    // here and from keeping a reference to this object through its event.
                    if (_general != null)
                        _general.PropertyChanged -= _general_PropertyChanged;

                    _general = value;

                    // A null group is accepted; it is simply left unsubscribed until a new
                    // instance is assigned.
                    if (_general != null)
                        _general.PropertyChanged += _general_PropertyChanged;

                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The inner property name in e is dropped; every change inside the group is reported only
        /// as a change of General.
        /// </summary>
        private void _general_PropertyChanged(object sender, PropertyChangedEventArgs e) { OnPropertyChanged("General"); }

        public ConnectionSetup Connection
        {
            get { return _connection; }
            set
            {
                // Connection follows the same unhook, store, hook and notify order as General.
                if (value != _connection)
                {
                    if (_connection != null)
                        _connection.PropertyChanged -= _connection_PropertyChanged;

                    _connection = value;

                    if (_connection != null)
                        _connection.PropertyChanged += _connection_PropertyChanged;

                    OnPropertyChanged();
                }
            }
        }
        private void _connection_PropertyChanged(object sender, PropertyChangedEventArgs e) { OnPropertyChanged("Connection"); }

        public ClampSetup Clamps
        {
            get { return _clamps; }
            set
            {
                // Clamps and ClampsN share the ClampSetup type, but each has its own field and
                // handler, so a change is reported under the property that actually holds the
                // changed instance.
                if (value != _clamps)
                {
                    if (_clamps != null)
                        _clamps.PropertyChanged -= _clamps_PropertyChanged;

                    _clamps = value;

                    if (_clamps != null)
                        _clamps.PropertyChanged += _clamps_PropertyChanged;

                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// If one ClampSetup instance were assigned to both Clamps and ClampsN, both handlers would
        /// be attached to it, and each change would be reported under both names.
        /// </summary>
        private void _clamps_PropertyChanged(object sender, PropertyChangedEventArgs e) { OnPropertyChanged("Clamps"); }

        public ClampSetup ClampsN
        {
            get { return _clampsN; }
            set
            {
                if (value != _clampsN)
                {
                    if (_clampsN != null)
                        _clampsN.PropertyChanged -= _clampsN_PropertyChanged;

                    _clampsN = value;

                    if (_clampsN != null)
                        _clampsN.PropertyChanged += _clampsN_PropertyChanged;

                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The string passed here has to match the property name exactly, because listeners receive
        /// it as the name of the changed property.
        /// </summary>
        private void _clampsN_PropertyChanged(object sender, PropertyChangedEventArgs e) { OnPropertyChanged("ClampsN"); }

        public EventSetup Events
        {
            get { return _events; }
            set
            {
                if (value != _events)
                {
                    if (_events != null)
                        _events.PropertyChanged -= _events_PropertyChanged;

                    _events = value;

                    if (_events != null)
                        _events.PropertyChanged += _events_PropertyChanged;

                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Each notification from EventSetup is forwarded on its own. Setting NominalVoltage raises
        /// four there (itself plus three derived voltages), which arrive here as four Events
        /// notifications.
        /// </summary>
        private void _events_PropertyChanged(object sender, PropertyChangedEventArgs e) { OnPropertyChanged("Events"); }

        public AlarmSetup Alarms
        {
            get { return _alarms; }
            set
            {
                if (value != _alarms)
                {
                    if (_alarms != null)
                        _alarms.PropertyChanged -= _alarms_PropertyChanged;

                    _alarms = value;

                    if (_alarms != null)
                        _alarms.PropertyChanged += _alarms_PropertyChanged;

                    OnPropertyChanged();
                }
            }
        }
        private void _alarms_PropertyChanged(object sender, PropertyChangedEventArgs e) { OnPropertyChanged("Alarms"); }

        public SignalingSetup Signaling
        {
            get { return _signaling; }
            set
            {
                if (value != _signaling)
                {
                    if (_signaling != null)
                        _signaling.PropertyChanged -= _signaling_PropertyChanged;

                    _signaling = value;

                    if (_signaling != null)
                        _signaling.PropertyChanged += _signaling_PropertyChanged;

                    // The notification for the property itself comes after the subscription, so a
                    // listener reacting to it already sees the new group wired up.
                    OnPropertyChanged();
                }
            }
        }
        private void _signaling_PropertyChanged(object sender, PropertyChangedEventArgs e) { OnPropertyChanged("Signaling"); }

        public VoltageSetup Voltage
        {
            get { return _voltage; }
            set
            {
                if (value != _voltage)
                {
                    if (_voltage != null)
                        _voltage.PropertyChanged -= _voltage_PropertyChanged;

                    _voltage = value;

                    if (_voltage != null)
                        _voltage.PropertyChanged += _voltage_PropertyChanged;

                    OnPropertyChanged();
                }
            }
        }
        private void _voltage_PropertyChanged(object sender, PropertyChangedEventArgs e) { OnPropertyChanged("Voltage"); }

        public InstrumentInfo InstrumentInfo
        {
            // The backing field is named _version, but the property and its notifications use
            // InstrumentInfo.
            get { return _version; }
            set
            {
                if (value != _version)
                {
                    if (_version != null)
                        _version.PropertyChanged -= _version_PropertyChanged;

                    _version = value;

                    if (_version != null)
                        _version.PropertyChanged += _version_PropertyChanged;

                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Raises "InstrumentInfo", the property name, rather than anything derived from the field
        /// name.
        /// </summary>
        private void _version_PropertyChanged(object sender, PropertyChangedEventArgs e) { OnPropertyChanged("InstrumentInfo"); }

        /// <summary>
        /// Every section is assigned through its setter rather than its field, so the forwarding
        /// handlers are attached. Assigning the fields directly would leave the sections
        /// unsubscribed.
        /// </summary>
        public SettingsData()
        {
            General = new GeneralSetup();
            Connection = new ConnectionSetup();
            Clamps = new ClampSetup();
            // ClampsN gets a separate instance from Clamps, so the two clamp sets can be
            // configured independently.
            ClampsN = new ClampSetup();
            Events = new EventSetup();
            Alarms = new AlarmSetup();
            Signaling = new SignalingSetup();
            Voltage = new VoltageSetup();
            InstrumentInfo = new InstrumentInfo();
        }

        /// <summary>
        /// The fields start out null; the first setter call sees no old group to unhook.
        /// </summary>
        private GeneralSetup _general;
        private ConnectionSetup _connection;
        private ClampSetup _clamps;
        private ClampSetup _clampsN;
        private EventSetup _events;
        private AlarmSetup _alarms;
        private SignalingSetup _signaling;
        private VoltageSetup _voltage;
        private InstrumentInfo _version;
    }
}
