    /*
     * Holds the serial-port, socket, remote-server and SSH settings for connecting to an
     * instrument, in a form laid out for XML serialization (members marked XmlIgnore are skipped).
     * The constructor creates a TCP connection manager that is given this object, and subscribes
     * to its new-client event, which stamps the selected instrument's last-seen time. The selected
     * instrument is resolved lazily from the known-instruments list, which is itself created on
     * first read. The server URL is normalized when set and, for Plink connections, passed through
     * the SSH options when read.
     */
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Xml.Serialization;
    using Elsalix.PowerView.Analyzer.Models;
    using Elsalix.PowerView.Analyzer.Views;
    using Elsalix.PowerView.Common;
    using Elsalix.PowerView.Connections;
    using Elsalix.PowerView.RemoteConnection;
    using RJCP.IO.Ports;

namespace Elsalix.PowerView.Analyzer
{
    /// <summary>
    /// Encapsulates all connection parameters.
    /// </summary>
    [Serializable]
    public sealed class ConnectionOptions : IRemoteServerConfiguration, INotifyPropertyChanged
    {
        public ConnectionOptions()
        {
            // Field initializers, including the random socket port, have already run when the
            // manager receives this instance.
            TcpManager = new SimpleTcpConnectionManager(this);
            _plink = new OpenSSHOptions();
            TcpManager.NewClientConnected += new EventHandler<TcpSocketEventArgs>(_tcpManager_NewClientConnected);
        }

        private void _tcpManager_NewClientConnected(object sender, TcpSocketEventArgs e)
        {
            // Reading SelectedInstrument here may pick or create an instrument, so with nothing
            // selected the stamp goes to the first known instrument or to a new one that is not in
            // the list.
            SelectedInstrument.LastSeenRemote = System.DateTime.Now;
        }

        #region Port

        private string _portName = "COM1";

        /// <summary>
        /// Gets or sets the name of the port.
        /// </summary>
        public string PortName
        {
            get { return _portName; }
            set { _portName = value; }
        }

        private Parity _portParity;
        /// <summary>
        /// Gets or sets the port parity.
        /// </summary>
        public Parity PortParity
        {
            get { return _portParity; }
            set { _portParity = value; }
        }

        private StopBits _portStopBits = StopBits.One;
        /// <summary>
        /// Gets or sets the port stop bits.
        /// </summary>
        public StopBits PortStopBits
        {
            get { return _portStopBits; }
            set { _portStopBits = value; }
        }

        private int _portBaudRate = 115200;
        /// <summary>
        /// Gets or sets the port baud rate.
        /// </summary>
        public int PortBaudRate
        {
            get { return _portBaudRate; }
            set { _portBaudRate = value; }
        }

        private ConnectionType _connectionType = ConnectionType.Usb;
        /// <summary>
        /// Type of connection with the instrument.
        /// </summary>
        public ConnectionType ConnectionType
        {
            get { return _connectionType; }
            set { _connectionType = value; }
        }

        private string _simulatedConnectionFileName;

        /// <summary>
        /// Gets or sets the simulated connection file name.
        /// </summary>
        public string SimulatedConnectionFileName
        {
            get { return _simulatedConnectionFileName; }
            set { _simulatedConnectionFileName = value; }
        }

        #endregion

        #region Socket

        /// <summary>
        /// Static, so every instance shares this range; it also seeds _socketPort when an instance
        /// is constructed.
        /// </summary>
        private static readonly IntRange _allowedPortRange = new IntRange(7780, 8888);

        /// <summary>
        /// Gets the allowed port range.
        /// </summary>
        [XmlIgnore]
        public static IntRange AllowedPortRange
        {
            get
            {
                return _allowedPortRange;
            }
        }

        /// <summary>
        /// Each new instance starts on a random port from the allowed range; a stored value, when
        /// deserialized, replaces it through the SocketPort setter.
        /// </summary>
        private int _socketPort = _allowedPortRange.PickRandom();
        /// <summary>
        /// Gets or sets the socket port.
        /// </summary>
        public int SocketPort
        {
            get { return _socketPort; }
            set
            {
                _socketPort = value;

                // Out-of-range values are not rejected but replaced: setting 80 yields a fresh
                // random port from the range, and listeners are still told that SocketPort
                // changed.
                if (!AllowedPortRange.Contains(_socketPort))
                {
                    _socketPort = AllowedPortRange.PickRandom();
                }

                this.OnPropertyChanged("SocketPort");
            }
        }

        private bool _enableUPnP = true;
        /// <summary>
        /// Gets or sets a value indicating whether to enable UPnP.
        /// </summary>
        public bool EnableUPnP
        {
            get { return _enableUPnP; }
            set { _enableUPnP = value; }
        }

        private SerializableBindingList<KnownInstrument> _knownInstruments;
        /// <summary>
        /// Gets or sets the known instruments.
        /// </summary>
        public SerializableBindingList<KnownInstrument> KnownInstruments
        {
            get
            {
                // Lazy creation means this getter never returns null, even after the property was
                // set to null.
                if (_knownInstruments == null)
                    _knownInstruments = new SerializableBindingList<KnownInstrument>();

                return _knownInstruments;
            }
            set
            {
                _knownInstruments = value;
            }
        }

        /// <summary>
        /// Determines whether the selected instrument should be serialized.
        /// </summary>
        public bool ShouldSerializeSelectedInstrument()
        {
            // An instrument with a blank serial number is left out of serialization; reading
            // SelectedInstrument here may itself create a default instrument.
            if (SelectedInstrument.SerialNumber == "") return false;
            return true;
        }

        private KnownInstrument _selectedInstrument = null;

        /// <summary>
        /// Instrument settings of the selcted instrument.
        /// </summary>
        public KnownInstrument SelectedInstrument
        {
            get
            {
                // With no selection, the first known instrument is taken; with an empty list a new
                // KnownInstrument is made, but it is not added to the list.
                if (_selectedInstrument == null)
                {
                    if (KnownInstruments.Count > 0)
                        _selectedInstrument = KnownInstruments[0];
                    else
                        _selectedInstrument = new KnownInstrument();
                }

                return _selectedInstrument;
            }
            set
            {
                _selectedInstrument = value;

                // Setting null clears the selection, so the next read falls back to the first
                // known instrument or to a new one.
                if (_selectedInstrument == null) return;

                // Make sure the instrument is in the list of known instruments.
                foreach (KnownInstrument instr in KnownInstruments)
                {
                    // When an instrument in the list Equals the value, the listed instance becomes
                    // the selection instead of the passed object, so later edits go to the entry
                    // in the list.
                    if (instr.Equals(value))
                    {
                        _selectedInstrument = instr;
                        return;
                    }
                }

                // A value not found in the list is appended, so selecting an unknown instrument
                // also registers it as known.
                this.KnownInstruments.Add(_selectedInstrument);
            }
        }

        [XmlIgnore]
        public ITcpConnectionManager TcpManager { get; }

        #endregion

        #region IRemoteServerConfiguration Members

        private string _hostname = "192.168.1.100";
        /// <summary>
        /// Gets or sets the hostname.
        /// </summary>
        public string Hostname
        {
            get
            {
                return _hostname;
            }
            set
            {
                _hostname = value;
            }
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        public int Port { get; set; } = 7373;

        /// <summary>
        /// Static, so setting ServerUrl on any instance changes the URL seen by all instances.
        /// </summary>
        private static string _serverUrl = "http://pq-server.example/PQ/";

        [XmlIgnore]
        public string ServerUrlViaConnectionType
        {
            get
            {
                // Only Plink connections rewrite the URL through the SSH options; every other
                // connection type gets the stored URL unchanged.
                if (_connectionType == ConnectionType.Plink)
                {
                    return _plink.InjectHost(_serverUrl);
                }
                else
                {
                    return _serverUrl;
                }
            }
        }

        /// <summary>
        /// Gets or sets the server URL.
        /// </summary>
        public string ServerUrl
        {
            get
            {
                return _serverUrl;
            }
            set
            {
                string url = value;
                if (!url.StartsWith("http://") && !url.StartsWith("https://"))
                {
                    url = "http://" + url;
                }

                if (!url.EndsWith("/"))
                {
                    url = url + "/";
                }

                _serverUrl = url;
            }
        }

        private int _remoteConfigCommandTimeout = 30;

        public int RemoteConfigCommandTimeout
        {
            get => _remoteConfigCommandTimeout;
            set => _remoteConfigCommandTimeout = value;
        }
        #endregion

        #region Plink
        private OpenSSHOptions _plink;
        /// <summary>
        /// Gets or sets the plink.
        /// </summary>
        public OpenSSHOptions Plink
        {
            get { return _plink; }
            set { _plink = value; }
        }
        #endregion

        /// <summary>
        /// Raised when PropertyChanged.
        /// </summary>
        [Description("Raised when PropertyChanged.")]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called only from the SocketPort setter, so the other properties change their fields
        /// without notifying listeners.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
