/*
 * Tests SimpleTcpConnectionManager as the listener a gateway dials into, both alone and with the
 * objects that reopen it and register it with a server. xUnit makes a new class instance for each
 * test, so each test gets its own Configuration, a free port and a manager that Dispose closes
 * afterwards. Dial plays the gateway's side of the handshake. The manager and the server objects
 * work on other threads, so results are awaited by polling with WaitFor. Tests that need a server
 * start a StandInServer process through RemoteServer, which also points the shared Configuration
 * at it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.RemoteConnection;
using NATUPNPLib;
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
            /// <summary>
            /// RemoteServer registers this same serial number with the server, together with the
            /// same Secret.
            /// </summary>
            public KnownInstrument SelectedInstrument { get; } = new KnownInstrument("12345", "", Secret, DateTime.MinValue, DateTime.MinValue, "", "");
            public int SocketPort { get; set; }
            public bool EnableUPnP { get; set; }
            public ConnectionType ConnectionType { get; set; } = ConnectionType.TcpManager;
            public string ServerUrlViaConnectionType => ServerUrl;
            public event PropertyChangedEventHandler PropertyChanged;
        }

        /// <summary>
        /// One free port per test instance; the constructor sets the manager to listen on it.
        /// </summary>
        private readonly Configuration _config = new Configuration { SocketPort = StandInServer.FreePort() };
        private readonly SimpleTcpConnectionManager _manager;

        public RemoteConnectionTests()
        {
            _manager = new SimpleTcpConnectionManager(_config);
            _manager.Port = _config.SocketPort;
        }

        /// <summary>
        /// Multiplies the secret by the salt, shifts the product right by 8 bits and keeps the low
        /// 16 bits. The result is what the listener must send back as four hex digits. uint
        /// arithmetic wraps on overflow in unchecked code.
        /// </summary>
        private static uint Key(uint salt) => (uint.Parse(Secret) * salt >> 8) & 0xFFFF;

        /// <summary>
        /// Plays the gateway: sends the challenge, checks the key and answers with the given reply.
        /// </summary>
        private TcpClient Dial(string reply)
        {
            var gateway = new TcpClient("localhost", _manager.Port);
            NetworkStream stream = gateway.GetStream();
            // The challenge carries the salt 0x1A2B as four hex digits after INST, nine ASCII
            // bytes in all.
            stream.Write(Encoding.ASCII.GetBytes("INST 1A2B"), 0, 9);
            // Eight bytes fit the expected answer exactly: KEY, a space and four hex digits.
            var buffer = new byte[8];
            int read = stream.Read(buffer, 0, buffer.Length);
            Assert.Equal("KEY " + Key(0x1A2B).ToString("X4"), Encoding.ASCII.GetString(buffer, 0, read));
            stream.Write(Encoding.ASCII.GetBytes(reply), 0, reply.Length);
            return gateway;
        }

        private static void WaitFor(Func<bool> condition, int seconds = 10)
        {
            // SpinUntil returns false on timeout, which fails the assert instead of hanging the
            // test.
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
                Assert.Equal("127.0.0.1", _manager.ClientIP);
                // Of the ten bytes written, only DATA reaches DataReceived.
                gateway.GetStream().Write(Encoding.ASCII.GetBytes("PING??DATA"), 0, 10);
                WaitFor(() => received != null);
                Assert.Equal("DATA", Encoding.ASCII.GetString(received));
            }
        }

        [Fact]
        public void InstrumentDataThatComesWithTheGatewaysOkIsHandedOn()
        {
            byte[] received = null;
            _manager.DataReceived += (sender, e) => received = e.Data;
            _manager.Open();

            // Data that arrives in the same write as the OK must still be handed on after the
            // handshake.
            using (Dial("INST OKDATA"))
            {
                WaitFor(() => received != null);
                Assert.Equal("DATA", Encoding.ASCII.GetString(received));
            }
        }

        [Fact]
        public void AListenerOpenedRightAfterItIsMadeListensOnTheConfiguredPort()
        {
            // This manager is never given Port, so it must take the port from the configuration.
            using (var manager = new SimpleTcpConnectionManager(_config))
            {
                manager.Open();
                using (new TcpClient("localhost", _config.SocketPort))
                {
                    Assert.Equal(TcpManagerState.Listening, manager.State);
                }
            }
        }

        [Fact]
        public void KeyMismatchIsAnErrorAfterWhichTheReconnectorOpensAgain()
        {
            using (new ManagerReconnector(_manager, 1))
            {
                _manager.Open();
                bool errorSeen = false;
                // The |= latches the flag, so the later return to Listening does not clear it
                // before WaitFor sees it.
                _manager.PropertyChanged += (sender, e) => errorSeen |= _manager.State == TcpManagerState.ListenError;
                using (Dial("INST ERROR"))
                {
                    WaitFor(() => errorSeen);
                    Assert.True(_manager.KeyMismatch);
                    // ManagerReconnector reopens the listener after the error, bringing it back to
                    // Listening.
                    WaitFor(() => _manager.State == TcpManagerState.Listening);
                }
            }
        }

        [Fact]
        public void OpeningRegistersWithTheServerWhoseGatewayThenConnects()
        {
            using (RemoteServer())
            using (var status = new RemoteStatusManager(_manager, new ServerNotifier(_config)))
            {
                _manager.Open();
                WaitFor(() => status.ServerNotifier.State.Type == ResultType.Registered, 30);
                Assert.Equal(NetworkStatus.Success, status.Server.Status);
                Assert.Equal("127.0.0.1", status.Router.IP);
                // The instrument status turns to success once the server's gateway has dialled in
                // and passed the handshake.
                WaitFor(() => status.Instrument.Status == NetworkStatus.Success);
                Assert.False(status.Server.AutoRetrying);
            }
        }

        [Fact]
        public void UnreachableServerIsAnErrorThatIsRetried()
        {
            using (var status = new RemoteStatusManager(_manager, new ServerNotifier(_config)))
            {
                // A fresh free port with nothing listening on it makes the server unreachable.
                _config.ServerUrl = "http://localhost:" + StandInServer.FreePort() + "/PQ/";
                _manager.Open();
                WaitFor(() => status.ServerNotifier.State.Type == ResultType.Exception, 30);
                Assert.Equal(NetworkStatus.Error, status.Server.Status);
                Assert.True(status.Server.AutoRetrying);
            }
        }

        /// <summary>
        /// The server goes away while its gateway is connected: the ended link registers again, the
        /// unreachable server is retried, and the server that is back registers the port and dials it.
        /// </summary>
        [Fact]
        public void AfterTheServerGoesAwayThePortRegistersAgainWhenItIsBack()
        {
            var notifier = new ServerNotifier(_config);
            using (new ServerReconnector(notifier, _manager, 10, 1))
            {
                using (StandInServer server = RemoteServer())
                {
                    _manager.Open();
                    WaitFor(() => notifier.State.Type == ResultType.Registered && _manager.State == TcpManagerState.Connected, 30);
                }

                // The server stopped at the end of the block above, so the notifier must now
                // report an exception.
                WaitFor(() => notifier.State.Type == ResultType.Exception, 30);
                // The new server gets its own port, and RemoteServer writes that port into the
                // Configuration the notifier was built with.
                using (RemoteServer())
                {
                    WaitFor(() => notifier.State.Type == ResultType.Registered, 30);
                    WaitFor(() => _manager.State == TcpManagerState.Connected);
                }
            }
        }

        [Fact]
        public void ReopenedPortRegistersAgain()
        {
            var notifier = new ServerNotifier(_config);
            int results = 0;
            notifier.DataReceived += (sender, e) => results++;
            // Without an instrument argument the server has no gateway for this instrument, so
            // this test counts notifier results instead of waiting for a connection.
            using (RemoteServer(""))
            using (new ServerReconnector(notifier, _manager, 3, 1))
            {
                _manager.Open();
                WaitFor(() => notifier.State.Type == ResultType.Registered, 30);
                int before = results;
                _manager.Close();
                _manager.Open();
                // Closing and reopening the port must bring at least one more registration result.
                WaitFor(() => results > before, 30);
            }
        }

        /// <summary>
        /// Starts the server stand-in (with the instrument's gateway unless told otherwise) and
        /// points the configuration at it.
        /// </summary>
        private StandInServer RemoteServer(string instrument = " --instrument 12345=" + Secret)
        {
            // StandInServer chooses the port and hands it to this lambda, which builds the command
            // line.
            var server = new StandInServer("RemoteServer.exe", port => "--prefix http://localhost:" + port + "/PQ/" + instrument);
            _config.ServerUrl = "http://localhost:" + server.Port + "/PQ/";
            return server;
        }

        [Fact]
        public void OpeningMapsThePortOnTheRouterAndClosingRemovesIt()
        {
            // Needs a UPnP-capable router on the network; the same collection is read before and
            // after the listener changes it.
            var router = (StaticPortMappingCollection)new UPnPNATClass().StaticPortMappingCollection;
            _config.EnableUPnP = true;
            _manager.Open();
            Assert.True(_manager.RouterSupportsUPnP);
            // The mapping must forward the listening port to itself over TCP.
            Assert.Contains(router.Mappings, m => m.ExternalPort == _manager.Port && m.InternalPort == _manager.Port && m.Protocol == "TCP");
            _manager.Close();
            // Removal is polled instead of being checked once right after Close.
            WaitFor(() => router.Mappings.All(m => m.ExternalPort != _manager.Port));
        }

        public void Dispose()
        {
            // Runs after every test and closes the manager, so no listener outlives its test.
            _manager.Dispose();
        }
    }
}
