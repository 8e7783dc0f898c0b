using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Elsalix.PowerView.RemoteConnection.Plink;

namespace Elsalix.PowerView.Analyzer.Views
{
    /// <summary>
    /// Plink command-line options. Server, User, pw, P and LocalForwardDestinationPort are
    /// serialized, and the rest are runtime only.
    /// </summary>
    [Serializable]
    public class PlinkOptions : IPlinkOptions
    {
        public const string DEFAULT_SERVER = "tunnel.vendor.example";
        public const string DEFAULT_USER = "tunneluser";
        public const string DEFAULT_PASSWORD = "<password>";
        public const int DEFAULT_LOCALFORWARD_LISTENPORT = 81;
        public const int DEFAULT_LOCALFORWARD_DESTINATIONPORT = 80;
        public const int DEFAULT_REMOTEFORWARD_LISTENPORT = 7790;
        public const int DEFAULT_REMOTEFORWARD_DESTINATIONPORT = 7790;
        public const int DEFAULT_SSHPORT = 443;
        
        private const int DEFAULT_PROTOCOL_VERSION = 2;

        #region Private fields

        int _p;

        string _pw;
        string _server;
        string _user;
        int _localForwardListenPort;
        int _localForwardDestinationPort;
        int _remoteForwardListenPort;
        int _remoteForwardDestinationPort;
        readonly string[] _protocolValues;
        readonly int[] _protocolVersionValues;
        readonly int[] _iPv4Or6Values;
        int _protocolVersion;

        #endregion


        #region PlinkArguments

        [XmlIgnore]
        public bool V { get; set; }
        [XmlIgnore]
        public bool pgpfp { get; set; }
        [XmlIgnore]
        public string load { get; set; }
        [XmlIgnore]
        public string protocol { get; set; }

        public int P {
            get
            {
                // A stored value of 0 means use the default SSH port, 443.
                return (_p != 0) ? _p : PlinkOptions.DEFAULT_SSHPORT;
            }
            set
            {
                _p = value;
            }
        }

        [XmlIgnore]
        public string l { get; set; }
        [XmlIgnore]
        public bool batch { get; set; }
        
        public string pw {
            get {
                // Null or empty falls back to the default. The Password property returns the raw
                // stored value without this fallback.
                return !string.IsNullOrEmpty(_pw) ? _pw : PlinkOptions.DEFAULT_PASSWORD;
            }
            set {
                _pw = value;
            }
        }
        [XmlIgnore]
        public string D { get; set; }
        [XmlIgnore]
        public int ProtocolVersion {
            get {
                // A stored value of 0 means protocol version 2, which yields the "-2" switch.
                return (_protocolVersion != 0) ? _protocolVersion : PlinkOptions.DEFAULT_PROTOCOL_VERSION;
            }
            set {
                _protocolVersion = value;
            }
        }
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

        #endregion

        #region Options

        public string Server {
            get {
                return !string.IsNullOrEmpty(_server) ? _server : PlinkOptions.DEFAULT_SERVER;
            }
            set {
                _server = value;
            }
        }

        public string User {
            get {
                return !string.IsNullOrEmpty(_user) ? _user : PlinkOptions.DEFAULT_USER;
            }
            set {
                _user = value;
            }
        }

        [XmlIgnore]
        public int LocalForwardListenPort {
            get {
                // Every port property treats 0 as unset and returns its default instead.
                return (_localForwardListenPort != 0) ? _localForwardListenPort : PlinkOptions.DEFAULT_LOCALFORWARD_LISTENPORT;
            }
            set {
                _localForwardListenPort = value;
            }
        }

        public int LocalForwardDestinationPort {
            get {
                return (_localForwardDestinationPort != 0) ? _localForwardDestinationPort : PlinkOptions.DEFAULT_LOCALFORWARD_DESTINATIONPORT;
            }
            set {
                _localForwardDestinationPort = value;
            }
        }

        [XmlIgnore]
        public int RemoteForwardListenPort {
            get {
                return (_remoteForwardListenPort != 0) ? _remoteForwardListenPort : PlinkOptions.DEFAULT_REMOTEFORWARD_LISTENPORT;
            }
            set {
                _remoteForwardListenPort = value;
            }
        }

        [XmlIgnore]
        public int RemoteForwardDestinationPort {
            get {
                return (_remoteForwardDestinationPort != 0) ? _remoteForwardDestinationPort : PlinkOptions.DEFAULT_REMOTEFORWARD_DESTINATIONPORT;
            }
            set {
                _remoteForwardDestinationPort = value;
            }
        }

        public string Password {
            get {
                return _pw;
            }
        }

        #endregion

        public PlinkOptions()
        {
            // -N is on by default, so Plink opens only the tunnels and starts no remote shell.
            N = true;
            _protocolValues = new[] { "ssh", "telnet", "rlogin", "raw" };
            _protocolVersionValues = new[] { 1, 2 };
            _iPv4Or6Values = new[] { 4, 6 };
        }

        #region Plink Arguments
        
        /* - plink binary arguments -
        Usage:   plink [options] [user@]host [command]
                 ("host" can also be a PuTTY saved session name)
        Options:
          -V        print version information and exit
          -pgpfp    print PGP key fingerprints and exit
          -load sessname Load settings from saved session
          -ssh -telnet -rlogin -raw
                    force use of a particular protocol
          -P port   connect to specified port
          -l user   connect with specified username
          -batch    disable all interactive prompts
          -pw passw login with specified password
          -D [listen-IP:]listen-port
                    Dynamic SOCKS-based port forwarding
          -L [listen-IP:]listen-port:host:port
                    Forward local port to remote address
          -R [listen-IP:]listen-port:host:port
                    Forward remote port to local address
          -X -x     enable / disable X11 forwarding
          -A -a     enable / disable agent forwarding
          -t -T     enable / disable pty allocation
          -1 -2     force use of particular protocol version
          -4 -6     force use of IPv4 or IPv6
          -C        enable compression
          -i key    private key file for authentication
          -m file   read remote command(s) from file
          -s        remote command is an SSH subsystem (SSH-2 only)
          -N        don't start a shell/command (SSH-2 only)
          -nc host:port
                    open tunnel in place of session (SSH-2 only)
          -v        show verbose messages
          -sercfg configuration-string (e.g. 19200,8,n,1,X)
                    Specify the serial configuration (serial only)
        */

        #endregion


        private string GetL() {
            // The server appears between the two ports. With the defaults this gives
            // "81:<server>:80".
            return string.Format("{0}:{2}:{1}", LocalForwardListenPort, LocalForwardDestinationPort, Server);
        }

        private string GetR() {
            // The user@host target is appended here, so it follows the -R argument in the final
            // command line.
            return string.Format("{0}:localhost:{1} {2}@{3}", RemoteForwardListenPort, RemoteForwardDestinationPort, User, Server);
        }

        public string InjectHost(string serverUrlFromConfig) { 
            // The first field of the -L value is the local listen port, 81 by default.
            string remoteIpL = GetL().Split(':')[0];
            UriBuilder uri = new UriBuilder(serverUrlFromConfig);
            uri.Host = "localhost";
            uri.Port = int.Parse(remoteIpL);
            return uri.ToString();
        }

        /// <summary>
        /// Each switch holds a numbered placeholder that matches the order of the string.Format
        /// arguments below, so the two lists must stay in step.
        /// </summary>
        public string GetParameters() {
            StringBuilder arguments = new StringBuilder();

            if (this.V)
                arguments.Append("-V ");
            if (this.pgpfp)
                arguments.Append("-pgpfp ");
            if (!string.IsNullOrEmpty(this.load))
                arguments.Append("-load {0} ");
            if (_protocolValues.Contains(this.protocol))
                arguments.Append("-{1} ");
            // P is never 0 here, because the getter replaces 0 with 443.
            if (P > 0)
                arguments.Append("-P {2} ");
            if (!string.IsNullOrEmpty(this.l))
                arguments.Append("-l {3} ");
            if (this.batch)
                arguments.Append("-batch ");
            if (!string.IsNullOrEmpty(this.pw))
                arguments.Append("-pw {5} ");
            if (!string.IsNullOrEmpty(this.D))
                arguments.Append("-D {6} ");
            // GetL and GetR always return text, so -L and -R are always emitted.
            if (!string.IsNullOrEmpty(GetL()))
                arguments.Append("-L {7} ");
            if (!string.IsNullOrEmpty(GetR()))
                arguments.Append("-R {8} ");
            // ProtocolVersion defaults to 2. IPv4or6 is emitted only when it is exactly 4 or 6.
            if (_protocolVersionValues.Contains(this.ProtocolVersion))
                arguments.Append("-{9} ");
            if (_iPv4Or6Values.Contains(this.IPv4or6))
                arguments.Append("-{10} ");
            if (this.C)
                arguments.Append("-C ");
            if (!string.IsNullOrEmpty(this.i))
                arguments.Append("-i {11} ");
            if (!string.IsNullOrEmpty(this.m))
                arguments.Append("-m {12} ");
            if (this.s)
                arguments.Append("-s ");
            if (this.N)
                arguments.Append("-N ");
            
            // Verbose output is always requested.
            arguments.Append("-v ");

            return string.Format(arguments.ToString(),
                this.load,
                this.protocol,
                this.P,
                this.l,
                this.batch,
                this.pw,
                this.D,
                GetL(),
                GetR(),
                this.ProtocolVersion,
                this.IPv4or6,
                this.i,
                this.m);
        }
    }
}
