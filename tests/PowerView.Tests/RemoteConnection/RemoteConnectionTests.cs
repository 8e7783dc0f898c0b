using System;
using System.ComponentModel;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.RemoteConnection;
using PowerView.Tests.Updater;
using Xunit;

namespace PowerView.Tests.RemoteConnection
{
    /// <summary>
    /// The remote connection (job 18): the listener's KEY handshake with the instrument gateway,
    /// reopening after an error, and registration with the remote-connection server stand-in.
    /// </summary>
    public class RemoteConnectionTests : IDisposable
    {
        private const string Secret = "4711";

        private class Configuration : IRemoteServerConfiguration
        {
            public string ServerUrl { get; set; }
            public KnownInstrument SelectedInstrument { get; } = new KnownInstrument("12345", "", Secret, DateTime.MinValue, DateTime.MinValue, "", "");
            public int SocketPort { get; set; }
            public bool EnableUPnP { get; set; }
            public ConnectionType ConnectionType { get; set; } = ConnectionType.TcpManager;
            public string ServerUrlViaConnectionType => ServerUrl;
            public event PropertyChangedEventHandler PropertyChanged;
        }

        private readonly Configuration _config = new Configuration { SocketPort = StandInServer.FreePort() };
        private readonly SimpleTcpConnectionManager _manager;

        public RemoteConnectionTests()
        {
            _manager = new SimpleTcpConnectionManager(_config);
            _manager.Port = _config.SocketPort;
        }

        private static uint Key(uint salt) => (uint.Parse(Secret) * salt >> 8) & 0xFFFF;

        /// <summary>
        /// Plays the gateway: sends the challenge, checks the key and answers with the given reply.
        /// </summary>
        private TcpClient Dial(string reply)
        {
            var gateway = new TcpClient("localhost", _manager.Port);
            NetworkStream stream = gateway.GetStream();
            stream.Write(Encoding.ASCII.GetBytes("INST 1A2B"), 0, 9);
            var buffer = new byte[8];
            int read = stream.Read(buffer, 0, buffer.Length);
            Assert.Equal("KEY " + Key(0x1A2B).ToString("X4"), Encoding.ASCII.GetString(buffer, 0, read));
            stream.Write(Encoding.ASCII.GetBytes(reply), 0, reply.Length);
            return gateway;
        }

        private static void WaitFor(Func<bool> condition, int seconds = 10)
        {
            Assert.True(SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(seconds)));
        }

        [Fact]
        public void GatewayHandshakeConnectsAndHandsOnTheInstrumentData()
        {
            byte[] received = null;
            _manager.DataReceived += (sender, e) => received = e.Data;
            _manager.Open();
            Assert.Equal(TcpManagerState.Listening, _manager.State);

            using (TcpClient gateway = Dial("INST OK"))
            {
                WaitFor(() => _manager.State == TcpManagerState.Connected);
                gateway.GetStream().Write(Encoding.ASCII.GetBytes("PING??DATA"), 0, 10);
                WaitFor(() => received != null);
                Assert.Equal("DATA", Encoding.ASCII.GetString(received));
            }
        }

        [Fact]
        public void KeyMismatchIsAnErrorAfterWhichTheReconnectorOpensAgain()
        {
            using (new ManagerReconnector(_manager, 1))
            {
                _manager.Open();
                bool errorSeen = false;
                _manager.PropertyChanged += (sender, e) => errorSeen |= _manager.State == TcpManagerState.ListenError;
                using (Dial("INST ERROR"))
                {
                    WaitFor(() => errorSeen);
                    Assert.True(_manager.KeyMismatch);
                    WaitFor(() => _manager.State == TcpManagerState.Listening);
                }
            }
        }

        [Fact]
        public void OpeningRegistersWithTheServerWhoseGatewayThenConnects()
        {
            using (var server = new StandInServer("RemoteServer.exe", port => "--prefix http://localhost:" + port + "/PQ/ --instrument 12345=" + Secret))
            using (var status = new RemoteStatusManager(_manager, new ServerNotifier(_config)))
            {
                _config.ServerUrl = "http://localhost:" + server.Port + "/PQ/";
                _manager.Open();
                WaitFor(() => status.ServerNotifier.State.Type == ResultType.Registered, 30);
                Assert.Equal(NetworkStatus.Success, status.Server.Status);
                Assert.Equal("127.0.0.1", status.Router.IP);
                WaitFor(() => status.Instrument.Status == NetworkStatus.Success);
            }
        }

        [Fact]
        public void UnreachableServerGivesNoRouteToHost()
        {
            using (var status = new RemoteStatusManager(_manager, new ServerNotifier(_config)))
            {
                _config.ServerUrl = "http://localhost:" + StandInServer.FreePort() + "/PQ/";
                _manager.Open();
                WaitFor(() => status.ServerNotifier.State.Type == ResultType.NoRouteToHost, 30);
                Assert.Equal(NetworkStatus.Error, status.Server.Status);
            }
        }

        public void Dispose()
        {
            _manager.Dispose();
        }
    }
}
