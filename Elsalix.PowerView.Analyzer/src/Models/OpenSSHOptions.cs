using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Elsalix.PowerView.RemoteConnection.Plink;

namespace Elsalix.PowerView.Analyzer.Models
{
    /// <summary>
    /// SSH tunnel settings. Only Server and Password are written to XML; every other member is
    /// marked XmlIgnore and is reset on reload.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(MainSettings.StoredSettingsConverter))]
    public class OpenSSHOptions : ISSHOptions
    {
        private const string DefaultServer = "tunnel.example";
        private const string DefaultUser = "tunneluser";
        private const string DefaultPassword = "<password>";
        private const int DefaultLocalforwardListenport = 81;
        private const int DefaultLocalforwardDestinationport = 80;
        private const int DefaultRemoteforwardListenport = 7790;
        private const int DefaultRemoteforwardDestinationport = 7790;
        private const int DefaultSshport = 443;
        /// <summary>
        /// A value of 0 stands for "not set", so the matching property getter returns its default;
        /// a port can never be stored as 0 on purpose.
        /// </summary>
        private int _p = 0;
        private string _server;
        private string _user;
        private int _localForwardListenPort = 0;
        private int _localForwardDestinationPort = 0;
        private int _remoteForwardListenPort = 0;
        private int _remoteForwardDestinationPort = 0;

        private readonly string[] _protocolValues;
        private readonly int[] _protocolVersionValues;
        private readonly int[] _iPv4Or6Values;

        [XmlIgnore]
        public bool V { get; set; }

        [XmlIgnore]
        public bool pgpfp { get; set; }

        [XmlIgnore]
        public string load { get; set; }

        [XmlIgnore]
        public string protocol { get; set; }

        /// <summary>
        /// Example: with nothing set, P returns 443.
        /// </summary>
        [XmlIgnore]
        public int P { get { return _p == 0 ? DefaultSshport : _p; } set { _p = value; } }

        [XmlIgnore]
        public string l { get; set; }

        [XmlIgnore]
        public bool batch { get; set; }

        /// <summary>
        /// Reads fall back to the default when Password is empty; writes go straight to Password.
        /// </summary>
        [XmlIgnore]
        public string pw { get { if (!string.IsNullOrEmpty(Password)) return Password; return DefaultPassword; } set { Password = value; } }

        [XmlIgnore]
        public string D { get; set; }

        [XmlIgnore]
        public int protocolVersion { get; set; }

        [XmlIgnore]
        public int IPv4or6 { get; set; }

        [XmlIgnore]
        public bool C { get; set; }

        [XmlIgnore]
        public string i { get; set; }

        [XmlIgnore]
        public string m { get; set; }

        [XmlIgnore]
        public bool s { get; set; }

        [XmlIgnore]
        public bool N { get; set; }

        /// <summary>
        /// Null and empty both fall back to the default server.
        /// </summary>
        public string Server { get { return !string.IsNullOrEmpty(_server) ? _server : DefaultServer; } set { _server = value; } }

        [XmlIgnore]
        public string User { get { return !string.IsNullOrEmpty(_user) ? _user : DefaultUser; } set { _user = value; } }

        [XmlIgnore]
        public int LocalForwardListenPort { get { return _localForwardListenPort == 0 ? DefaultLocalforwardListenport : _localForwardListenPort; } set { _localForwardListenPort = value; } }

        [XmlIgnore]
        public int LocalForwardDestinationPort { get { return _localForwardDestinationPort == 0 ? DefaultLocalforwardDestinationport : _localForwardDestinationPort; } set { _localForwardDestinationPort = value; } }

        [XmlIgnore]
        public int RemoteForwardListenPort { get { return _remoteForwardListenPort == 0 ? DefaultRemoteforwardListenport : _remoteForwardListenPort; } set { _remoteForwardListenPort = value; } }

        [XmlIgnore]
        public int RemoteForwardDestinationPort { get { return _remoteForwardDestinationPort == 0 ? DefaultRemoteforwardDestinationport : _remoteForwardDestinationPort; } set { _remoteForwardDestinationPort = value; } }

        public string Password { get; set; }

        public OpenSSHOptions()
        {
            // N starts as true for every new instance.
            N = true;
            _protocolValues = new[] { "ssh", "telnet", "rlogin", "raw" };
            _protocolVersionValues = new[] { 1, 2 };
            _iPv4Or6Values = new[] { 4, 6 };
        }

        /// <summary>
        /// Extracts the host from the configuration to inject into the remote file handler
        /// </summary>
        /// <returns>Localhost and the listen port from the LocalForwardingPort</returns>
        public string InjectHost(string serverUrlFromConfig)
        {
            // Takes the local listen port, the part before the first colon. Example: "81:host:80"
            // gives 81.
            string port = GetL().Split(':')[0];
            return new UriBuilder(serverUrlFromConfig) { Host = "localhost", Port = int.Parse(port) }.ToString();
        }

        public string GetParameters()
        {
            // The local forward destination is fixed at 80 and the remote forward reuses the
            // listen port on both sides, so LocalForwardDestinationPort and
            // RemoteForwardDestinationPort have no effect here.
            return $"-4 -F ssh.config -L {LocalForwardListenPort}:{Server}:80 -R {RemoteForwardListenPort}:localhost:{RemoteForwardListenPort} {Server} -v";
        }

        private string GetL()
        {
            return $"{LocalForwardListenPort}:{Server}:{LocalForwardDestinationPort}";
        }

        private string GetR()
        {
            return $"{RemoteForwardListenPort}:localhost:{RemoteForwardDestinationPort} {User}@{Server}";
        }
    }
}
